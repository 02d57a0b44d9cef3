using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EvbeTra.Properties;

namespace EvbeTra
{
	/// <summary>
	/// The frame of the item dialogs: captioned rows of fields, then Ok (its click is the dialog's)
	/// and Cancel at the bottom right.
	/// </summary>
	public class ItemDialog : Form
	{
		protected Button buttonOK = new Button();
		protected Button buttonCancel = new Button();

		protected void AddRow(string caption, Control control, int top)
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(12, top + 3, 120, 16);
			control.SetBounds(138, top, 454, 20);
			Controls.Add(label);
			Controls.Add(control);
		}

		protected void AddButtons(int top, EventHandler ok)
		{
			DialogResult = DialogResult.Cancel;
			buttonOK.Text = "Ok";
			buttonOK.SetBounds(374, top, 106, 23);
			buttonOK.Click += ok;
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(486, top, 106, 23);
			Controls.AddRange(new Control[] { buttonOK, buttonCancel });
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			ClientSize = new Size(604, top + 35);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}
	}

	/// <summary>
	/// Adds or edits a basic, generic or specific device or a command class: help text (the name is
	/// made from it behind its type's prefix), key, comment and, for a command class, its version.
	/// OK is refused while the tree text (the key of the list) is taken by another entry of the
	/// same list.
	/// </summary>
	public class ClassDialog : ItemDialog
	{
		private ZWClass zw;
		private bool edit;
		private string orgTreeText;
		private string orgName;
		private string orgHelp;
		private string prefix = "";
		private List<ZWClass> siblings = new List<ZWClass>();
		private TextBox textBoxHelp = new TextBox();
		private TextBox textBoxName = new TextBox();
		private NumericUpDown numericKey = new NumericUpDown();
		private NumericUpDown numericVersion = new NumericUpDown();
		private TextBox textBoxComment = new TextBox();
		private Label labelError = new Label();

		public ClassDialog(ref ZWClass zw, SortedList<string, BasicDevice> basicDeviceList, SortedList<string, GenericDevice> genericDeviceList, SortedList<string, CommandClass> commandClassList)
		{
			this.zw = zw;
			edit = !string.IsNullOrEmpty(zw.Name);
			orgTreeText = zw.GetTreeText();
			orgName = zw.Name;
			orgHelp = zw.Help;
			switch (zw.TypeOfClass)
			{
				case ZWClass.ClassType.BasicDevice:
					siblings.AddRange(basicDeviceList.Values);
					prefix = "BASIC_TYPE_";
					Text = edit ? Resources.DlgEditBasDev : Resources.DlgAddBasDev;
					break;
				case ZWClass.ClassType.GenericDevice:
					siblings.AddRange(genericDeviceList.Values);
					prefix = "GENERIC_TYPE_";
					Text = edit ? Resources.DlgEditGenDev : Resources.DlgAddGenDev;
					break;
				case ZWClass.ClassType.SpecificDevice:
					siblings.AddRange(((GenericDevice)zw.Parent).SpecificDeviceList.Values);
					prefix = "SPECIFIC_TYPE_";
					Text = edit ? Resources.DlgEditSpecDev : Resources.DlgAddSpecDev;
					break;
				case ZWClass.ClassType.CommandClass:
					siblings.AddRange(commandClassList.Values);
					prefix = "COMMAND_CLASS_";
					Text = edit ? Resources.DlgEditCC : Resources.DlgAddCC;
					break;
			}
			InitializeComponent(zw.TypeOfClass == ZWClass.ClassType.CommandClass);
			string help = edit ? zw.Help : zw.HelpFromName(prefix) + " ";
			numericKey.Value = Math.Min(zw.Key, 255);
			if (zw is CommandClass)
				numericVersion.Value = Math.Max(1, ((CommandClass)zw).Version);
			textBoxComment.Text = zw.Comment;
			// Setting the text fills in the name (Check), so it comes after the other fields.
			textBoxHelp.Text = help;
		}

		private void InitializeComponent(bool showVersion)
		{
			AddRow("Name", textBoxHelp, 12);
			textBoxName.ReadOnly = true;
			textBoxName.BorderStyle = BorderStyle.None;
			textBoxName.TabStop = false;
			AddRow("", textBoxName, 38);
			numericKey.Hexadecimal = true;
			numericKey.Maximum = 255;
			AddRow("Hexadecimal value:", numericKey, 62);
			numericKey.Width = 60;
			numericVersion.Minimum = 1;
			numericVersion.Maximum = 255;
			if (showVersion)
			{
				AddRow("Version:", numericVersion, 88);
				numericVersion.Width = 60;
			}
			AddRow("Comment", textBoxComment, 114);
			labelError.ForeColor = Color.Red;
			labelError.SetBounds(138, 140, 300, 16);
			Controls.Add(labelError);
			textBoxHelp.TextChanged += new EventHandler(Check);
			textBoxHelp.Leave += delegate { textBoxHelp.Text = zw.Help; };
			numericVersion.ValueChanged += new EventHandler(Check);
			AddButtons(160, new EventHandler(buttonOK_Click));
		}

		/// <summary>
		/// Takes the name from the help text (with the type's prefix in front where it lacks it),
		/// then the help back from it, and checks both against the other entries; an edit that
		/// leaves the help text as it was keeps the name and help it had.
		/// </summary>
		private void Check(object sender, EventArgs e)
		{
			bool same = edit && textBoxHelp.Text == orgHelp;
			string name = zw.NameFromHelp(textBoxHelp.Text);
			textBoxName.Text = zw.Name = same ? orgName : name.Length == 0 || (name + "_").StartsWith(prefix) ? name : prefix + name;
			zw.Help = same ? orgHelp : zw.HelpFromName(name);
			if (zw is CommandClass)
				((CommandClass)zw).Version = (int)numericVersion.Value;
			string error = "";
			foreach (ZWClass other in siblings)
			{
				if (!(edit && other.GetTreeText() == orgTreeText) && other.GetTreeText() == zw.GetTreeText())
					error = Resources.InvalidNameUsed;
			}
			labelError.Text = error;
			buttonOK.Enabled = error.Length == 0 && zw.Name.Length > 0;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			zw.Key = (int)numericKey.Value;
			zw.Comment = textBoxComment.Text;
			zw.SetChanged();
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
