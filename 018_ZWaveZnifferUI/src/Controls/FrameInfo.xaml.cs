/*
 * WPF user control that only loads the layout declared in its markup.
 */
using System.Windows.Controls;

namespace ZWaveZnifferUI.Controls
{
    public partial class FrameInfo : UserControl
    {
        public FrameInfo()
        {
            // Without this call the control builds no visual content.
            this.InitializeComponent();
        }
    }
}
