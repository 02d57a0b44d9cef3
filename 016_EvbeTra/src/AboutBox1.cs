/*
 * Builds a small fixed-size dialog in code showing the program name, the executing assembly's
 * version and a one-line description, with an OK button.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace EvbeTra
{
	/// <summary>
	/// About box: program name, version and what it does.
	/// </summary>
	public class AboutBox1 : Form
	{
		public AboutBox1()
		{
			Label label = new Label();
			label.Text = string.Format("EvbeTra\r\nVersion {0}\r\n\r\nEditor of the Z-Wave device and command class XML definitions, with C# and C header generation.",
				Assembly.GetExecutingAssembly().GetName().Version);
			label.SetBounds(12, 12, 360, 90);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(297, 110, 75, 23);
			Controls.Add(label);
			Controls.Add(ok);
			// OK answers both Enter and Escape, and its DialogResult closes the dialog when it is
			// shown with ShowDialog.
			AcceptButton = CancelButton = ok;
			Text = "About EvbeTra";
			ClientSize = new Size(384, 145);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
