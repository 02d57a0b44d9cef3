// Stand-in for the ComplianceTest library's variable dialog: the name, type (String or ArrayList) and
// default value of one test case variable; an ArrayList value is edited one item a line.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ComplianceTest
{
	public class DHVariableInformation : Form
	{
		private TextBox nameTextBox = new TextBox();
		private ComboBox typeComboBox = new ComboBox();
		private TextBox valueTextBox = new TextBox();

		/// <param name="editable">Whether the name and type may be changed.</param>
		public DHVariableInformation(bool editable)
		{
			Text = "Variable";
			ClientSize = new Size(360, 200);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			typeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			typeComboBox.Items.AddRange(new object[] { "String", "ArrayList" });
			nameTextBox.Enabled = typeComboBox.Enabled = editable;
			valueTextBox.Multiline = true;
			valueTextBox.ScrollBars = ScrollBars.Vertical;
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(176, 168), Size = new Size(80, 24) };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(264, 168), Size = new Size(80, 24) };
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.AddRange(new Control[] {
				new Label { Text = "Name", Location = new Point(8, 12), Size = new Size(80, 16) },
				nameTextBox, new Label { Text = "Type", Location = new Point(8, 40), Size = new Size(80, 16) },
				typeComboBox, new Label { Text = "Default value (a list: one item a line)", Location = new Point(8, 68), Size = new Size(336, 16) },
				valueTextBox, ok, cancel });
			nameTextBox.SetBounds(96, 8, 248, 20);
			typeComboBox.SetBounds(96, 36, 248, 21);
			valueTextBox.SetBounds(8, 88, 336, 72);
		}

		public new string Name { get { return nameTextBox.Text; } set { nameTextBox.Text = value; } }

		/// <summary>"String" or "ArrayList".</summary>
		public string type { get { return (string)typeComboBox.SelectedItem; } set { typeComboBox.SelectedItem = value; } }

		public string DefaultVal { get { return valueTextBox.Text; } set { valueTextBox.Text = value; } }

		public ArrayList DefaultArrayVal
		{
			get { return new ArrayList(valueTextBox.Lines); }
			set { valueTextBox.Lines = value == null ? new string[0] : (string[])value.ToArray(typeof(string)); }
		}
	}
}
