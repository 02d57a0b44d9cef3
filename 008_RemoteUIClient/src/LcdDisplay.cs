using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RemoteUIClient
{
	/// <summary>Small window that shows the client's state and the text the server sends for the LCD.</summary>
	public class LcdDisplay : Form
	{
		private readonly MainForm parent;
		private readonly Label text = new Label();

		public LcdDisplay(MainForm parent)
		{
			this.parent = parent;
			Text = "LCD Display";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Location = new Point(40, 520);
			ClientSize = new Size(320, 48);
			text.Dock = DockStyle.Fill;
			text.BackColor = Color.Black;
			text.ForeColor = Color.LimeGreen;
			text.Font = new Font("Courier New", 14F, FontStyle.Bold);
			text.TextAlign = ContentAlignment.MiddleCenter;
			Controls.Add(text);
		}

		public string LcdText
		{
			get { return text.Text; }
			set { text.Text = value; }
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The main window shows the same instance again.
			e.Cancel = true;
			parent.lcdDisplay(false);
		}
	}
}
