using System.Collections.Generic;

namespace Pridevex.ZWave.InstallerTool.Controls.Drawing
{
    /// <summary>
    /// Orders the cells for painting: plain cells first, then hovered or selected ones, so the
    /// enlarged cells are painted over their neighbours; otherwise by row and column.
    /// </summary>
    public class TopologyMapElementComparer : IComparer<TopologyMapElement>
    {
        public int Compare(TopologyMapElement x, TopologyMapElement y)
        {
            int result = Rank(x).CompareTo(Rank(y));
            if (result == 0)
                result = x.RowIndex.CompareTo(y.RowIndex);
            if (result == 0)
                result = x.ColumnIndex.CompareTo(y.ColumnIndex);
            return result;
        }

        private static int Rank(TopologyMapElement element)
        {
            return element.Selected ? 2 : element.Hovered ? 1 : 0;
        }
    }
}
