/*
 * Tool window that lists the server's UIs as Name and URI rows in a details ListView, with the
 * list's update id in its title. UpdateChannelList rebuilds every row on each call. Closing is
 * cancelled and reported to the main window through channelsDisplay(false), so the one instance
 * that MainForm builds is kept and shown again.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RemoteUIClient
{
	/// <summary>Window listing the UIs the server offers, with their URIs.</summary>
	public class ChannelListForm : Form
	{
		private readonly MainForm parent;
		private readonly ListView list = new ListView();

		public ChannelListForm(MainForm parent)
		{
			this.parent = parent;
			Text = "UI Listing";
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Location = new Point(600, 240);
			ClientSize = new Size(420, 180);
			list.Dock = DockStyle.Fill;
			list.View = View.Details;
			list.Columns.Add("Name", 150, HorizontalAlignment.Left);
			list.Columns.Add("URI", 250, HorizontalAlignment.Left);
			Controls.Add(list);
		}

		public void UpdateChannelList(int updateId, ArrayList channels)
		{
			Text = "UI Listing (update " + updateId + ")";
			list.Items.Clear();
			// An empty list leaves the view empty. Each element is cast to RemoteChannelInfo by
			// the foreach, so an element of any other type throws.
			foreach (RemoteChannelInfo info in channels) list.Items.Add(new ListViewItem(new string[] { info.Name, info.URI }));
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			e.Cancel = true;
			parent.channelsDisplay(false);
		}
	}
}
