using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvbeTra
{
	/// <summary>
	/// Edits the name and comment of a variant group; its key is its place in the command.
	/// </summary>
	public class VariantGroupDialog : Form
	{
		private VariantGroup group;
		private TextBox textBoxName = new TextBox();
		private TextBox textBoxComment = new TextBox();
		private Button buttonOK = new Button();
		private Button buttonCancel = new Button();

		public VariantGroupDialog(ref VariantGroup group)
		{
			this.group = group;
			Text = "Edit variant group";
			DialogResult = DialogResult.Cancel;
			AddRow("Name", textBoxName, 12);
			AddRow("Comment", textBoxComment, 38);
			buttonOK.Text = "Ok";
			buttonOK.SetBounds(374, 70, 106, 23);
			buttonOK.Click += new EventHandler(buttonOK_Click);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(486, 70, 106, 23);
			Controls.AddRange(new Control[] { buttonOK, buttonCancel });
			textBoxName.Text = group.Name;
			textBoxComment.Text = group.Comment;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			ClientSize = new Size(604, 105);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		private void AddRow(string caption, Control control, int top)
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(12, top + 3, 120, 16);
			control.SetBounds(138, top, 454, 20);
			Controls.Add(label);
			Controls.Add(control);
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// A group is written and named in the C header by its name: an empty one is refused.
			if (textBoxName.Text.Trim().Length == 0)
				return;
			group.Name = textBoxName.Text.Trim();
			group.Comment = textBoxComment.Text;
			group.SetChanged();
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
