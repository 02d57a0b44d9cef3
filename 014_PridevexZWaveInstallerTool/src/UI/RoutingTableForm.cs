/*
 * Hosts the topology map, the menu items, the node-color grid and the link-quality inputs built by
 * the designer. Each is exposed as a read-only property, so code outside the form can attach
 * handlers and data without reaching the private fields.
 */
using System.Windows.Forms;
using Pridevex.ZWave.InstallerTool.Classes;

namespace Pridevex.ZWave.InstallerTool.UI
{
    public partial class RoutingTableForm : DockableView
    {
        public RoutingTableForm()
        {
            InitializeComponent();
        }

        public Controls.Drawing.TopologyMapControl TopologyMap
        {
            get
            {
                return topologyMap;
            }
        }

        public ToolStripMenuItem ReloadTopologyToolStripMenuItem
        {
            get
            {
                return reloadTopologyToolStripMenuItem;
            }
        }

        public ToolStripMenuItem DoRediscoveryToolStripMenuItem
        {
            get
            {
                return doRediscoveryToolStripMenuItem;
            }
        }

        public PropertyGrid PropertyGridNodeTypeColors
        {
            get
            {
                return propertyGridNodeTypeColors;
            }
        }

        public Button CheckLinkQualityButton
        {
            get
            {
                return buttonCheckLinkQuality;
            }
        }

        /// <summary>
        /// The designer sets this spinner's range to 0–1000 and the TX level spinner's range to
        /// 0–9, so values read through these properties stay within those ranges.
        /// </summary>
        public NumericUpDown NumberOfFramesNumericUpDown
        {
            get
            {
                return numericUpDownNumberOfFrames;
            }
        }

        public NumericUpDown TxLevelNumericUpDown
        {
            get
            {
                return numericUpDownTxLevel;
            }
        }
    }
}
