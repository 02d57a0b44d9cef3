namespace Pridevex.ZWave.InstallerTool.Actions
{
    using System;
    using System.Windows.Forms;

    using WeifenLuo.WinFormsUI.Docking;

    using Pridevex.ZWave.InstallerTool.Classes;
    using Pridevex.ZWave.InstallerTool.Controllers;
    using Pridevex.ZWave.InstallerTool.Layout;
    using Pridevex.ZWave.InstallerTool.Properties;
    using Pridevex.ZWave.InstallerTool.UI;

    /// <summary>
    /// Handlers of the main window: layout, the view menu, settings, about and exit.
    /// </summary>
    public class MainFormActions : BaseAction
    {
        public MainFormActions(ControllerManager controller)
            : base(controller)
        {
        }

        /// <summary>
        /// Restores the layout with its views, then opens the last used interface.
        /// </summary>
        public void OnFormLoad(object sender, EventArgs e)
        {
            // The layout is restored first, so the views exist before the menu check marks are
            // read and before setup fills the views.
            LayoutManager.OnLoad(ControllerManager, ControllerManager.GetContentFromPersistString);
            UpdateViewMenu();
            ControllerManager.Actions.CommonActions.SetUpController();
        }

        /// <summary>
        /// Saves the layout and the settings, and closes the controller.
        /// </summary>
        public void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // The layout and settings are saved before the controller is closed, so they are saved
            // even if closing fails.
            LayoutManager.OnClose(ControllerManager);
            Settings.Default.Save();
            if (ControllerManager.DocumentModel.Controller != null)
            {
                ControllerManager.DocumentModel.Controller.Close();
            }
        }

        public void OnActiveContentChanged(object sender, EventArgs e)
        {
            // Check marks follow views that were closed or hidden through the dock panel rather
            // than through the menu.
            UpdateViewMenu();
        }

        public void OnControllerToolStripMenuItemClick(object sender, EventArgs e)
        {
            ToggleView(ControllerManager.ControllerForm, ControllerManager.MainForm.ControllerToolStripMenuItem, DockState.DockLeft);
        }

        public void OnNodeToolStripMenuItemClick(object sender, EventArgs e)
        {
            ToggleView(ControllerManager.NodeForm, ControllerManager.MainForm.NodeToolStripMenuItem, DockState.DockLeft);
        }

        public void OnLogToolStripMenuItemClick(object sender, EventArgs e)
        {
            ToggleView(ControllerManager.LogForm, ControllerManager.MainForm.LogToolStripMenuItem, DockState.DockBottom);
        }

        public void OnTopologyMapToolStripMenuItemClick(object sender, EventArgs e)
        {
            ToggleView(ControllerManager.CreateRoutingTableForm(), ControllerManager.MainForm.TopologyMapToolStripMenuItem, DockState.Document);
        }

        public void OnExitToolStripMenuItemClick(object sender, EventArgs e)
        {
            ControllerManager.MainForm.Close();
        }

        /// <summary>
        /// The interface chosen in the settings becomes the last used device and is opened.
        /// </summary>
        public void OnSettingsToolStripMenuItemClick(object sender, EventArgs e)
        {
            // The dialog is disposed after use, and its handlers are attached anew to each new
            // form.
            using (SettingsForm settingsForm = new SettingsForm())
            {
                settingsForm.OnLoadInterfaces += ControllerManager.Actions.CommonActions.OnSettingsLoadInterfaces;
                settingsForm.OnDetectInterface += ControllerManager.Actions.CommonActions.OnSettingsDetectInterface;
                // Only OK with a non-empty selection changes the device. Cancel leaves the
                // settings and the current controller alone.
                if (settingsForm.ShowDialog(ControllerManager.MainForm) == DialogResult.OK &&
                    !string.IsNullOrEmpty(settingsForm.SelectedDeviceId))
                {
                    Settings.Default.LastUsedDevice = settingsForm.SelectedDeviceId;
                    Settings.Default.Save();
                    ControllerManager.Actions.CommonActions.SetUpController();
                }
            }
        }

        public void OnAboutToolStripMenuItemClick(object sender, EventArgs e)
        {
            MessageBox.Show(ControllerManager.MainForm,
                string.Format("{0}\nVersion {1}", Resources.CaptionZWaveInstallerTool,
                    typeof(MainFormActions).Assembly.GetName().Version),
                Resources.CaptionZWaveInstallerTool, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ToggleView(DockableView view, ToolStripMenuItem menuItem, DockState dockState)
        {
            // The view is hidden only when the menu and the view both say it is shown. Any
            // mismatch resolves to showing it.
            if (menuItem.Checked && !view.IsHidden)
            {
                view.Hide();
                menuItem.Checked = false;
            }
            else
            {
                // A view never docked is docked in the given state. Once docked, Show brings it
                // back where it was.
                if (view.DockPanel == null)
                    view.Show(ControllerManager.MainForm.MainDockPanel, dockState);
                else
                    view.Show();
                menuItem.Checked = true;
            }
        }

        private void UpdateViewMenu()
        {
            ControllerManager.MainForm.ControllerToolStripMenuItem.Checked = IsShown(ControllerManager.ControllerForm);
            ControllerManager.MainForm.NodeToolStripMenuItem.Checked = IsShown(ControllerManager.NodeForm);
            ControllerManager.MainForm.LogToolStripMenuItem.Checked = IsShown(ControllerManager.LogForm);
            ControllerManager.MainForm.TopologyMapToolStripMenuItem.Checked = IsShown(ControllerManager.RoutingTableForm);
        }

        private static bool IsShown(DockableView view)
        {
            // A null, disposed, never-docked or hidden view counts as not shown.
            return view != null && !view.IsDisposed && view.DockPanel != null && !view.IsHidden;
        }
    }
}
