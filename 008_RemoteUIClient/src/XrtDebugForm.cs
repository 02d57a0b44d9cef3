using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace RemoteUIClient
{
	/// <summary>
	/// Window showing the remote UI traffic and the media events as they are logged (the
	/// EventLogger writes to the trace listeners), from the time the window was first opened.
	/// </summary>
	public class XrtDebugForm : Form
	{
		private static XrtDebugForm instance;
		private readonly TextBox log = new TextBox();

		public static XrtDebugForm XrtDebugForminstance
		{
			get
			{
				if (instance == null) instance = new XrtDebugForm();
				return instance;
			}
		}

		private XrtDebugForm()
		{
			Text = "XRT Debug";
			ClientSize = new Size(520, 300);
			StartPosition = FormStartPosition.Manual;
			Location = new Point(340, 460);
			log.Multiline = true;
			log.ReadOnly = true;
			log.ScrollBars = ScrollBars.Vertical;
			log.Dock = DockStyle.Fill;
			log.Font = new Font("Courier New", 8F);
			Controls.Add(log);
			Trace.Listeners.Add(new LogListener(this));
		}

		private void Append(string line)
		{
			if (log.TextLength > 60000) log.Text = log.Text.Substring(30000);
			log.AppendText(line + "\r\n");
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			e.Cancel = true;
			Hide();
		}

		private class LogListener : TraceListener
		{
			private readonly XrtDebugForm form;
			public LogListener(XrtDebugForm form) { this.form = form; }
			public override void Write(string message) { WriteLine(message); }
			public override void WriteLine(string message)
			{
				if (form.IsHandleCreated) form.BeginInvoke(new MethodInvoker(delegate { form.Append(message); }));
			}
		}
	}
}
