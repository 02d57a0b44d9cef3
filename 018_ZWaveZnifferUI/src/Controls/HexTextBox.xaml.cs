/*
 * Code-behind for a TextBox subclass whose markup loads through InitializeComponent.
 */
namespace ZWaveZnifferUI.Controls
{
    public partial class HexTextBox : System.Windows.Controls.TextBox
    {
        public HexTextBox()
        {
            InitializeComponent();
        }
    }
}
