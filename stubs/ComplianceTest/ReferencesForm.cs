// Stand-in for the ComplianceTest library's references dialog: edits the given list of assembly
// references (file names such as System.Xml.dll) in place; OK writes the changes into that list.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ComplianceTest
{
	public class ReferencesForm : Form
	{
		private ArrayList references;
		private ListBox referencesListBox = new ListBox();
		private TextBox referenceTextBox = new TextBox();

		public ReferencesForm(ArrayList references)
		{
			this.references = references;
			Text = "References";
			ClientSize = new Size(360, 240);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			referencesListBox.Items.AddRange(references.ToArray());
			referencesListBox.SetBounds(8, 8, 256, 188);
			referenceTextBox.SetBounds(8, 208, 168, 20);
			Button add = new Button { Text = "Add", Location = new Point(272, 8), Size = new Size(80, 24) };
			Button remove = new Button { Text = "Remove", Location = new Point(272, 40), Size = new Size(80, 24) };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(184, 206), Size = new Size(80, 24) };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(272, 206), Size = new Size(80, 24) };
			add.Click += delegate
			{
				string name = referenceTextBox.Text.Trim();
				if (name.Length > 0 && !referencesListBox.Items.Contains(name)) referencesListBox.Items.Add(name);
				referenceTextBox.Text = "";
			};
			remove.Click += delegate
			{
				if (referencesListBox.SelectedIndex >= 0) referencesListBox.Items.RemoveAt(referencesListBox.SelectedIndex);
			};
			ok.Click += delegate
			{
				this.references.Clear();
				foreach (object item in referencesListBox.Items) this.references.Add(item);
			};
			CancelButton = cancel;
			Controls.AddRange(new Control[] { referencesListBox, referenceTextBox, add, remove, ok, cancel });
		}
	}
}
