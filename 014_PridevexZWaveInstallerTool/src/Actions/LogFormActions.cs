namespace Pridevex.ZWave.InstallerTool.Actions
{
    using System;
    using System.Windows.Forms;

    using Pridevex.ZWave.InstallerTool.Classes;
    using Pridevex.ZWave.InstallerTool.Controllers;

    /// <summary>
    /// Fills the log view with the log manager's messages and follows new ones.
    /// </summary>
    public class LogFormActions : BaseAction
    {
        public LogFormActions(ControllerManager controller)
            : base(controller)
        {
        }

        public void OnFormLoad(object sender, EventArgs e)
        {
            ListBox listBox = ControllerManager.LogForm.LogListBox;
            listBox.Items.Clear();
            foreach (string message in ControllerManager.LogManager.Messages)
            {
                listBox.Items.Add(message);
            }
            // Removing first keeps a repeated load from subscribing twice, which would add each
            // message twice.
            ControllerManager.LogManager.MessageLogged -= OnMessageLogged;
            ControllerManager.LogManager.MessageLogged += OnMessageLogged;
        }

        /// <summary>
        /// Closing only hides the view, like the controller and node views.
        /// </summary>
        public void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            ControllerManager.MainForm.LogToolStripMenuItem.Checked = false;
            ControllerManager.LogForm.Hide();
            // Cancelling keeps the form and its list box alive, so the MessageLogged handler still
            // has a valid target.
            e.Cancel = true;
        }

        private void OnMessageLogged(string message)
        {
            ListBox listBox = ControllerManager.LogForm.LogListBox;
            // A message can arrive before the list box has a handle or after it is disposed.
            // BeginInvoke needs a live handle, so such messages are dropped.
            if (listBox.IsDisposed || !listBox.IsHandleCreated)
                return;
            // BeginInvoke runs the update on the UI thread without blocking the thread that logged
            // the message.
            listBox.BeginInvoke(new MethodInvoker(delegate
            {
                listBox.Items.Add(message);
                listBox.TopIndex = listBox.Items.Count - 1;
            }));
        }
    }
}
