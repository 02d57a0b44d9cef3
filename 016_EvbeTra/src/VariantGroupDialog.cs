using System;
using System.Windows.Forms;

namespace EvbeTra
{
	/// <summary>
	/// Edits the name and comment of a variant group; its key is its place in the command.
	/// </summary>
	public class VariantGroupDialog : ItemDialog
	{
		private VariantGroup group;
		private TextBox textBoxName = new TextBox();
		private TextBox textBoxComment = new TextBox();

		public VariantGroupDialog(ref VariantGroup group)
		{
			this.group = group;
			Text = "Edit variant group";
			AddRow("Name", textBoxName, 12);
			AddRow("Comment", textBoxComment, 38);
			AddButtons(70, new EventHandler(buttonOK_Click));
			textBoxName.Text = group.Name;
			textBoxComment.Text = group.Comment;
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
