/*
 * Tool window that lists the URIs of the connections the server holds for this client, one ListBox
 * row each, with the list's update id in its title. UpdateConnectionList rebuilds the rows on
 * every call. Closing is cancelled and passed to the main window as connectionsDisplay(false),
 * which keeps the instance MainForm created.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RemoteUIClient
{
	/// <summary>Window listing the UI connections the server holds for this client, the current one first.</summary>
	public class ConnectionStackForm : Form
	{
		private readonly MainForm parent;
		private readonly ListBox list = new ListBox();

		public ConnectionStackForm(MainForm parent)
		{
			this.parent = parent;
			Text = "Connection Stack";
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Location = new Point(640, 40);
			ClientSize = new Size(360, 160);
			list.Dock = DockStyle.Fill;
			Controls.Add(list);
		}

		public void UpdateConnectionList(int updateId, ArrayList connections)
		{
			Text = "Connection Stack (update " + updateId + ")";
			list.Items.Clear();
			foreach (RemoteConnectionInfo info in connections) list.Items.Add(info.URI);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			e.Cancel = true;
			parent.connectionsDisplay(false);
		}
	}
}
