/*
 * Draws one cell of a grid-shaped topology map, whose row and column pair a horizontal node with a
 * vertical node. Paint places the cell from the site's margins and the canvas element size, then
 * draws either a plain square or an enlarged highlight with a tooltip naming both nodes' devices.
 * Bounds is set only by the plain path, and both HitTest and the tooltip position read it.
 */
using System;
using System.Drawing;

namespace Pridevex.ZWave.InstallerTool.Controls.Drawing
{
    public class TopologyMapElement : TopologyMapShape
    {
        private Color LINK_EXISTS_COLOR = Color.Blue;
        private Color LINK_NOT_EXISTS_COLOR = Color.Red;
        

        private int mColumnIndex;
        private int mRowIndex;
        private TopologyMapNode mVerticalNode;
        private TopologyMapNode mHorizontalNode;
        private bool mSelected;
        private bool mHovered;

        public TopologyMapNode HorizontalNode
        {
            get { return mHorizontalNode; }
            set { mHorizontalNode = value; }
        }

        public TopologyMapNode VerticalNode
        {
            get { return mVerticalNode; }
            set { mVerticalNode = value; }
        }

        public int RowIndex
        {
            get { return mRowIndex; }
            set { mRowIndex = value; }
        }

        public int ColumnIndex
        {
            get { return mColumnIndex; }
            set { mColumnIndex = value; }
        }

        public bool Selected
        {
            get { return mSelected; }
            set { mSelected = value; }
        }

        public bool Hovered
        {
            get { return mHovered; }
            set { mHovered = value; }
        }

        public override void Paint(Graphics graphics)
        {
            // Without a Site there are no margins or size to place the cell against, so nothing is
            // drawn.
            if (Site != null)
            {
                if (Selected || Hovered)
                {
                    DrawSelected(graphics);
                }
                else
                {
                    // Calculate element location
                    Location = new Point(Site.MarginLeft + (ColumnIndex * TopologyMapCanvas.ELEMENT_WIDTH),
                                         Site.MarginTop + (RowIndex * TopologyMapCanvas.ELEMENT_HEIGHT));
                    // Bounds is what HitTest checks. For example, MarginLeft 10 and column 2 give
                    // X = 10 + 2 * ELEMENT_WIDTH.
                    Bounds = new Rectangle(Location.X, Location.Y, TopologyMapCanvas.ELEMENT_WIDTH, TopologyMapCanvas.ELEMENT_HEIGHT);
                    graphics.FillRectangle(new SolidBrush(BackColor), Bounds);
                    graphics.DrawRectangle(DefaultPen, Bounds);
                }                
            }
        }

        private void DrawSelected(Graphics graphics)
        {
            Location = new Point(Site.MarginLeft + (ColumnIndex * TopologyMapCanvas.ELEMENT_WIDTH),
                                 Site.MarginTop + (RowIndex * TopologyMapCanvas.ELEMENT_HEIGHT));

            // The highlight uses fixed sizes, not ELEMENT_WIDTH. With Location (100, 40), the
            // filled square spans x 97 to 154 and the white one spans x 94 to 157.
            Rectangle rect = new Rectangle(Location.X - 3, Location.Y - 3, 57, 57);
            Rectangle whiteRect = new Rectangle(Location.X - 6, Location.Y - 6, 63, 63);
            // White is filled first so the colored square covers its center and leaves a white
            // frame around it.
            graphics.FillRectangle(new SolidBrush(Color.White), whiteRect);
            graphics.FillRectangle(new SolidBrush(BackColor), rect);
            graphics.DrawRectangle(DefaultPen, rect);

            // The tooltip needs both nodes and both Tags; otherwise only the highlight is drawn.
            if (HorizontalNode != null && VerticalNode != null &&
                HorizontalNode.Tag != null && VerticalNode.Tag != null)
            {
                // There are two lines, one per node, each giving the device type with its id
                // padded to three digits, so id 7 shows as "007".
                string info = string.Format("{0}\n{1}",
                    string.Format("{0} ({1})", HorizontalNode.Tag.Device.Type,
                                        HorizontalNode.Tag.Device.Id.ToString().PadLeft(3, '0')),
                    string.Format("{0} ({1})", VerticalNode.Tag.Device.Type,
                                        VerticalNode.Tag.Device.Id.ToString().PadLeft(3, '0')));

                SizeF size = graphics.MeasureString(info, DefaultFont);

                // The offset comes from Bounds, which still holds the position from the last plain
                // paint.
                float x = Bounds.X + 15;
                float y = Bounds.Y + 15;
                // The box flips to the left when it would pass the site's right edge: with
                // Site.Width 400, x 390 and a width of 60, x becomes 330.
                if (x + size.Width > Site.Width)
                {
                    x -= size.Width;
                }
                if (y + size.Height > Site.Height)
                {
                    y -= size.Height;
                }

                // Using the measured size lets the fill and border fit the text exactly.
                RectangleF textRect = new RectangleF(x, y, size.Width, size.Height);
                graphics.FillRectangle(new SolidBrush(SystemColors.Info), textRect);
                graphics.DrawString(info, DefaultFont, DefaultPen.Brush, textRect);
                graphics.DrawRectangle(DefaultPen, textRect.X, textRect.Y, textRect.Width, textRect.Height);
            }
        }

        internal bool HitTest(Point point)
        {
            // Bounds reflects the position from the most recent unselected Paint.
            return Bounds.Contains(point);
        }
    }
}
