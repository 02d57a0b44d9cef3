using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace RemoteUIClient
{
	/// <summary>
	/// Full-window list of the server's UIs, shown while no UI is connected. The main window moves
	/// the selection with Up/Down and connects on Enter; keys typed here go to the main window.
	/// </summary>
	public class ChannelSelector : Control
	{
		private readonly MainForm parent;
		private ArrayList channels = new ArrayList();
		private int selected;

		public ChannelSelector(MainForm parent)
		{
			this.parent = parent;
			BackColor = Color.MidnightBlue;
			ForeColor = Color.White;
			Font = new Font("Arial", 14F);
			SetStyle(ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			KeyDown += delegate(object s, KeyEventArgs e) { parent.MainForm_KeyDown(this, e); };
			KeyUp += delegate(object s, KeyEventArgs e) { parent.MainForm_KeyUp(this, e); };
			KeyPress += delegate(object s, KeyPressEventArgs e) { parent.MainForm_KeyPress(this, e); };
		}

		public void UpdateChannelList(ArrayList list)
		{
			channels = list ?? new ArrayList();
			selected = Math.Min(selected, Math.Max(0, channels.Count - 1));
			Invalidate();
		}

		public void GoUp()
		{
			if (selected > 0) selected--;
			Invalidate();
		}

		public void GoDown()
		{
			if (selected < channels.Count - 1) selected++;
			Invalidate();
		}

		/// <summary>The highlighted UI; with no UI listed, one whose URI is null.</summary>
		public RemoteChannelInfo GetSelectedChannel()
		{
			return channels.Count == 0 ? new RemoteChannelInfo(null, null) : (RemoteChannelInfo)channels[selected];
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Shown again while the main window itself holds the keys (see MainForm_MouseMove), the
			// selector takes them, so the first Up or Down moves the selection.
			if (Visible && parent.ContainsFocus && !Focused)
				Focus();
		}

		protected override bool IsInputKey(Keys keyData)
		{
			return true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			int line = Font.Height + 8;
			g.DrawString(channels.Count == 0 ? "Waiting for PC..." : "Select a UI and press Enter", Font, Brushes.LightGray, 20, 20);
			for (int i = 0; i < channels.Count; i++)
			{
				RemoteChannelInfo info = (RemoteChannelInfo)channels[i];
				Rectangle row = new Rectangle(20, 30 + line * (i + 1), Width - 40, line);
				if (i == selected) g.FillRectangle(Brushes.RoyalBlue, row);
				g.DrawString(info.Name, Font, Brushes.White, row.X + 6, row.Y + 4);
			}
		}
	}
}
