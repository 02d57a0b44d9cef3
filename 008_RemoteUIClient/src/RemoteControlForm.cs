using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RemoteUIClient
{
	/// <summary>On-screen remote control keypad; each key is sent to the server as a key press.</summary>
	public class RemoteControlForm : Form
	{
		private readonly MainForm parent;

		public RemoteControlForm(MainForm parent)
		{
			this.parent = parent;
			Text = "Remote Control";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Location = new Point(860, 440);
			KeyPreview = true;
			ClientSize = new Size(3 * 48 + 8, 5 * 40 + 8);
			// Digits and # and * go as their characters, OK as Enter, Back as the browser-back command.
			string[] labels = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "*", "0", "#", "Back", "OK" };
			int[] keys = { '1', '2', '3', '4', '5', '6', '7', '8', '9', '*', '0', '#', 0x1001, 13 };
			for (int i = 0; i < labels.Length; i++)
			{
				Button b = new Button();
				b.Text = labels[i];
				b.Tag = keys[i];
				b.SetBounds(4 + (i % 3) * 48, 4 + (i / 3) * 40, 46, 38);
				b.Click += delegate(object s, EventArgs e) { parent.MainForm_SendKey((int)((Button)s).Tag); };
				Controls.Add(b);
			}
			KeyDown += delegate(object s, KeyEventArgs e) { if (e.KeyCode == Keys.F8) Hide(); };
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			e.Cancel = true;
			Hide();
		}
	}
}
