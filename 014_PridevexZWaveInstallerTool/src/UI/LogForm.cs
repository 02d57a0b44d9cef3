/*
 * A dockable view holding one list box that fills it entirely; the box is exposed through
 * LogListBox so other code can fill it with lines.
 */
using System.Windows.Forms;
using Pridevex.ZWave.InstallerTool.Classes;

namespace Pridevex.ZWave.InstallerTool.UI
{
    /// <summary>
    /// Dockable view listing the messages of the log manager.
    /// </summary>
    public class LogForm : DockableView
    {
        private ListBox logListBox;

        public LogForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.logListBox = new ListBox();
            this.SuspendLayout();
            this.logListBox.Dock = DockStyle.Fill;
            this.logListBox.IntegralHeight = false;
            this.logListBox.Name = "logListBox";
            this.Controls.Add(this.logListBox);
            this.Name = "LogForm";
            this.TabText = "Log";
            this.Text = "Log";
            this.ResumeLayout(false);
        }

        public ListBox LogListBox
        {
            get { return logListBox; }
        }
    }
}
