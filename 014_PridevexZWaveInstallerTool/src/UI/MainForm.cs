/*
 * Builds the main window in code: a menu strip with File, View and Help, a status strip with one
 * label, and a dock panel filling the rest. The form attaches no Click handlers itself; the menu
 * items and the dock panel are exposed through properties so other code can wire up commands and
 * dock views into the panel. SetProgress is the only member that changes what is shown after
 * construction.
 */
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Pridevex.ZWave.InstallerTool.Interfaces;
using Pridevex.ZWave.InstallerTool.Layout;

namespace Pridevex.ZWave.InstallerTool.UI
{
    /// <summary>
    /// Main window: menu, dock panel holding the views and a status bar showing the running action.
    /// </summary>
    public class MainForm : Form, IView
    {
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem controllerToolStripMenuItem;
        private ToolStripMenuItem nodeToolStripMenuItem;
        private ToolStripMenuItem logToolStripMenuItem;
        private ToolStripMenuItem topologyMapToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel progressStatusLabel;
        private DockPanel mainDockPanel;
        private DockStyle mDockStyle;

        public MainForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.mainDockPanel = new DockPanel();
            this.menuStrip = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem("&File");
            this.settingsToolStripMenuItem = new ToolStripMenuItem("&Settings...");
            this.exitToolStripMenuItem = new ToolStripMenuItem("E&xit");
            this.viewToolStripMenuItem = new ToolStripMenuItem("&View");
            this.controllerToolStripMenuItem = new ToolStripMenuItem("&Controller");
            this.nodeToolStripMenuItem = new ToolStripMenuItem("&Node");
            this.logToolStripMenuItem = new ToolStripMenuItem("&Log");
            this.topologyMapToolStripMenuItem = new ToolStripMenuItem("&Topology Map");
            this.helpToolStripMenuItem = new ToolStripMenuItem("&Help");
            this.aboutToolStripMenuItem = new ToolStripMenuItem("&About...");
            this.statusStrip = new StatusStrip();
            this.progressStatusLabel = new ToolStripStatusLabel();
            this.SuspendLayout();

            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.settingsToolStripMenuItem, new ToolStripSeparator(), this.exitToolStripMenuItem });
            this.viewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.controllerToolStripMenuItem, this.nodeToolStripMenuItem, this.logToolStripMenuItem,
                this.topologyMapToolStripMenuItem });
            this.helpToolStripMenuItem.DropDownItems.Add(this.aboutToolStripMenuItem);
            this.menuStrip.Items.AddRange(new ToolStripItem[] {
                this.fileToolStripMenuItem, this.viewToolStripMenuItem, this.helpToolStripMenuItem });
            this.menuStrip.Name = "menuStrip";

            this.statusStrip.Items.Add(this.progressStatusLabel);
            this.statusStrip.Name = "statusStrip";

            this.mainDockPanel.Dock = DockStyle.Fill;
            this.mainDockPanel.DocumentStyle = DocumentStyle.DockingWindow;
            this.mainDockPanel.Name = "mainDockPanel";
            // DockPanelSuite shows no content until a theme is set on the panel.
            this.mainDockPanel.Theme = new InstallerToolDockTheme(this.mainDockPanel.Theme);

            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.mainDockPanel);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public Form ViewContainer
        {
            get { return this; }
        }

        /// <summary>
        /// Stored only; nothing in this form reads it.
        /// </summary>
        public DockStyle DockStyle
        {
            get { return mDockStyle; }
            set { mDockStyle = value; }
        }

        public DockPanel MainDockPanel { get { return mainDockPanel; } }
        public ToolStripMenuItem ControllerToolStripMenuItem { get { return controllerToolStripMenuItem; } }
        public ToolStripMenuItem NodeToolStripMenuItem { get { return nodeToolStripMenuItem; } }
        public ToolStripMenuItem LogToolStripMenuItem { get { return logToolStripMenuItem; } }
        public ToolStripMenuItem TopologyMapToolStripMenuItem { get { return topologyMapToolStripMenuItem; } }
        public ToolStripMenuItem ExitToolStripMenuItem { get { return exitToolStripMenuItem; } }
        public ToolStripMenuItem SettingsToolStripMenuItem { get { return settingsToolStripMenuItem; } }
        public ToolStripMenuItem AboutToolStripMenuItem { get { return aboutToolStripMenuItem; } }

        /// <summary>Shows the text of the running action in the status bar; null clears it.</summary>
        public void SetProgress(string text)
        {
            progressStatusLabel.Text = text ?? string.Empty;
            // Any non-null text, even an empty string, turns the wait cursor on: SetProgress("")
            // leaves the label blank but still shows the wait cursor.
            UseWaitCursor = text != null;
        }
    }
}
