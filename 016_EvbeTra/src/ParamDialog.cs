/*
 * Edits a parameter in a dialog. The constructor loads the controls from the source Param,
 * UpdateControls enables only the settings the chosen type uses, and OK parses the named values
 * and rebuilds the target's fields. Within this class the target is changed only in
 * buttonOK_Click, so Cancel or closing leaves it alone. Bit numbers are 1-based in Param but
 * 0-based in the dialog's text and bit boxes, so every transfer adds or subtracts 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using EvbeTra.Properties;

namespace EvbeTra
{
	/// <summary>
	/// Adds or edits a parameter. The source is shown; OK writes name, comment, optional presence,
	/// encapsulation and the fields of the chosen type into the target through Param.SetAs... The
	/// key stays. Named values are typed one a line: "NAME=0x01" for BYTE, CONST and MARKER,
	/// "NAME=bit" or "NAME=first-last[:VALUE0,VALUE1,...]" (bits 0 to 7) for STRUCT_BYTE.
	/// </summary>
	public class ParamDialog : Form
	{
		/// <summary>
		/// Combo index i is Types[i], and SelectedType reads it back through this array, so the
		/// combo items and this array must stay in the same order.
		/// </summary>
		private static readonly Param.ParamType[] Types = { Param.ParamType.BYTE, Param.ParamType.WORD, Param.ParamType.DWORD,
			Param.ParamType.BIT_24, Param.ParamType.ARRAY, Param.ParamType.BITMASK, Param.ParamType.STRUCT_BYTE,
			Param.ParamType.ENUM, Param.ParamType.CONST, Param.ParamType.MARKER, Param.ParamType.VARIANT };

		private Param source;
		private Param target;
		private TextBox textBoxName = new TextBox();
		private TextBox textBoxComment = new TextBox();
		private ComboBox comboType = new ComboBox();
		private CheckBox checkShowHex = new CheckBox();
		private CheckBox checkAscii = new CheckBox();
		private NumericUpDown numericLen = new NumericUpDown();
		private CheckBox checkLenUndeterm = new CheckBox();
		private NumericUpDown numericSizeByte = new NumericUpDown();
		private BitBox bbSize = new BitBox();
		private TextBox textBoxDefines = new TextBox();
		private CheckBox checkOptional = new CheckBox();
		private NumericUpDown numericOptionalOffset = new NumericUpDown();
		private BitBox bbOptionalMask = new BitBox();
		private CheckBox checkEncapsulated = new CheckBox();
		private Label labelError = new Label();
		private Button buttonOK = new Button();
		private Button buttonCancel = new Button();

		public ParamDialog(Param source, ref Param target, bool edit, bool hasCmdMask)
		{
			this.source = source;
			this.target = target;
			InitializeComponent();
			// Cancel is the default, so any close other than OK reports Cancel.
			DialogResult = DialogResult.Cancel;
			Text = edit ? Resources.DlgEditParam : Resources.DlgAddParam;

			textBoxName.Text = source.Name;
			textBoxComment.Text = source.Comment;
			// The parameter that takes the free bits of a fragmented command byte is a bit
			// structure.
			comboType.SelectedIndex = Math.Max(0, Array.IndexOf(Types, hasCmdMask ? Param.ParamType.STRUCT_BYTE : source.TypeOfParam));
			comboType.Enabled = !hasCmdMask;
			checkShowHex.Checked = source.IsShowHex();
			checkAscii.Checked = source.IsAscii();
			int index, first, last;
			source.ByteIndexOfSize(out index, out first, out last);
			// A negative index means no size byte; the bit positions come back 1-based, hence the
			// -1.
			checkLenUndeterm.Checked = index < 0;
			numericSizeByte.Value = Math.Max(0, index);
			bbSize.SetBitRange(first - 1, last - 1);
			textBoxDefines.Text = DefinesText();
			// A negative offset stands for not optional, matching the -1 that OK writes.
			checkOptional.Checked = source.optionalOffset >= 0;
			numericOptionalOffset.Value = Math.Max(0, source.optionalOffset);
			if (source.optionalMask > 0)
			{
				source.GetOptionalMaskBits(out first, out last);
				bbOptionalMask.SetBitRange(first - 1, last - 1);
			}
			checkEncapsulated.Checked = source.encapsulated;
			foreach (ParamField field in source.FieldList)
			{
				if (field.FieldName == "arrayattrib")
					numericLen.Value = Math.Min(255, field.Len);
			}
			// Called once by hand so the enabled state fits the type set above before the dialog
			// shows.
			UpdateControls(null, null);
		}

		private void InitializeComponent()
		{
			AddRow("Name", textBoxName, 12, 300);
			AddRow("Comment", textBoxComment, 38, 300);
			foreach (Param.ParamType t in Types)
				comboType.Items.Add(t.ToString());
			comboType.DropDownStyle = ComboBoxStyle.DropDownList;
			AddRow("Type", comboType, 64, 150);
			AddRow("", checkShowHex, 90, 150);
			checkShowHex.Text = "Show as hex";
			AddRow("Array length", numericLen, 116, 60);
			numericLen.Maximum = 255;
			checkAscii.Text = "ASCII";
			checkAscii.SetBounds(210, 116, 100, 20);
			AddRow("", checkLenUndeterm, 142, 300);
			checkLenUndeterm.Text = "Length not given by another byte";
			AddRow("Size in byte", numericSizeByte, 168, 60);
			bbSize.SetBounds(210, 168, 194, 19);
			AddRow("Named values", textBoxDefines, 194, 300);
			textBoxDefines.Multiline = true;
			textBoxDefines.ScrollBars = ScrollBars.Vertical;
			textBoxDefines.Height = 110;
			AddRow("", checkOptional, 312, 300);
			checkOptional.Text = "Optional: present when these bits are set in byte";
			AddRow("", numericOptionalOffset, 338, 60);
			bbOptionalMask.SetBounds(210, 338, 194, 19);
			AddRow("", checkEncapsulated, 364, 300);
			checkEncapsulated.Text = "Encapsulated";
			foreach (BitBox bb in new BitBox[] { bbSize, bbOptionalMask })
			{
				bb.Inversed = true;
				bb.ShowBitCaptions = true;
				bb.SeparatorWidth = SeparatorWidth.Weak;
				Controls.Add(bb);
			}
			labelError.ForeColor = Color.Red;
			labelError.SetBounds(12, 394, 300, 16);
			buttonOK.Text = "Ok";
			buttonOK.SetBounds(214, 412, 95, 23);
			buttonOK.Click += new EventHandler(buttonOK_Click);
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(315, 412, 95, 23);
			Controls.AddRange(new Control[] { checkAscii, labelError, buttonOK, buttonCancel });
			comboType.SelectedIndexChanged += new EventHandler(UpdateControls);
			checkLenUndeterm.CheckedChanged += new EventHandler(UpdateControls);
			checkOptional.CheckedChanged += new EventHandler(UpdateControls);
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			ClientSize = new Size(422, 447);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		private void AddRow(string caption, Control control, int top, int width)
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(12, top + 3, 90, 16);
			control.SetBounds(104, top, width, 20);
			Controls.Add(label);
			Controls.Add(control);
		}

		private Param.ParamType SelectedType
		{
			get { return Types[comboType.SelectedIndex]; }
		}

		/// <summary>
		/// Shows only the settings the chosen type has.
		/// </summary>
		private void UpdateControls(object sender, EventArgs e)
		{
			Param.ParamType t = SelectedType;
			checkShowHex.Enabled = t == Param.ParamType.BYTE || t == Param.ParamType.WORD || t == Param.ParamType.DWORD || t == Param.ParamType.BIT_24;
			numericLen.Enabled = checkAscii.Enabled = t == Param.ParamType.ARRAY;
			checkLenUndeterm.Enabled = t == Param.ParamType.BITMASK || t == Param.ParamType.VARIANT;
			// The size byte and bits apply only when the length is given by another byte.
			numericSizeByte.Enabled = bbSize.Enabled = checkLenUndeterm.Enabled && !checkLenUndeterm.Checked;
			textBoxDefines.Enabled = t == Param.ParamType.BYTE || t == Param.ParamType.STRUCT_BYTE || t == Param.ParamType.CONST || t == Param.ParamType.MARKER;
			numericOptionalOffset.Enabled = bbOptionalMask.Enabled = checkOptional.Checked;
		}

		private string DefinesText()
		{
			StringBuilder sb = new StringBuilder();
			foreach (ParamField field in source.FieldList)
			{
				int first, last;
				switch (field.FieldName)
				{
					case "bitflag":
					case "const":
						if (source.TypeOfParam == Param.ParamType.STRUCT_BYTE)
						{
							field.GetBits(out first, out last);
							// In a STRUCT_BYTE a single flag is shown as its 0-based bit, so first
							// bit 3 gives NAME=2; other types show the mask in hex.
							sb.AppendFormat("{0}={1}\r\n", field.Name, first - 1);
						}
						else
						{
							sb.AppendFormat("{0}=0x{1:X2}\r\n", field.Name, field.Mask);
						}
						break;
					case "bitfield":
					case "fieldenum":
						field.GetBits(out first, out last);
						// Bits 1 to 3 with values A and B give NAME=0-2:A,B.
						sb.AppendFormat("{0}={1}-{2}", field.Name, first - 1, last - 1);
						if (field.FieldenumListLen > 0)
							sb.Append(":" + string.Join(",", (string[])field.FieldenumList.ToArray(typeof(string))));
						sb.Append("\r\n");
						break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Reads the named values; a line without '=' or with an empty name is an error.
		/// </summary>
		private bool ReadDefines(out ArrayList defines, out List<Param.DefineField> bits)
		{
			defines = new ArrayList();
			bits = new List<Param.DefineField>();
			foreach (string line in textBoxDefines.Lines)
			{
				if (line.Trim().Length == 0)
					continue;
				// Only the first '=' splits the line, so the value part keeps any further '='.
				string[] pair = line.Split(new char[] { '=' }, 2);
				if (pair.Length < 2 || pair[0].Trim().Length == 0)
					return false;
				Param.DefineField def = new Param.DefineField();
				def.name = pair[0].Trim();
				def.fieldEnums = new ArrayList();
				string[] range = pair[1].Split(':');
				string[] ends = range[0].Split('-');
				def.value = ZWClass.ConvertHexOrDec(range[0]);
				// ends holds the text on either side of '-', and each end gets 1 added to become
				// 1-based; with no '-' both come from the same text, so the first and last bit are
				// equal.
				def.firstBit = ZWClass.ConvertHexOrDec(ends[0]) + 1;
				def.lastBit = ZWClass.ConvertHexOrDec(ends[ends.Length - 1]) + 1;
				if (range.Length > 1)
				{
					foreach (string value in range[1].Split(','))
						def.fieldEnums.Add(value.Trim());
					def.useFieldEnums = true;
					// Bits 3 to 5 are 3 bits wide, giving 1 << 3 = 8 possible values.
					def.possibleFieldEnums = 1 << (def.lastBit - def.firstBit + 1);
				}
				defines.Add(def);
				// The same object goes into both lists: BYTE, CONST and MARKER take defines, and
				// STRUCT_BYTE takes bits.
				bits.Add(def);
			}
			return true;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			ArrayList defines;
			List<Param.DefineField> bits;
			if (textBoxName.Text.Trim().Length == 0 || !ReadDefines(out defines, out bits))
			{
				labelError.Text = "Name or named values not valid";
				return;
			}
			ArrayList keptFields = new ArrayList(source.FieldList);
			int sizeBit1 = bbSize.BitRangeStart + 1;
			int sizeBit2 = bbSize.BitRangeEnd + 1;
			target.Key = source.Key;
			target.name = textBoxName.Text.Trim();
			target.comment = textBoxComment.Text;
			target.encapsulated = checkEncapsulated.Checked;
			target.optionalOffset = checkOptional.Checked ? (int)numericOptionalOffset.Value : -1;
			target.optionalMask = 0;
			// Sets one bit for each position from start to end, so 0 to 2 gives 0x07. With
			// optional unticked, or a negative start, the loop does not run and the mask stays 0.
			for (int i = bbOptionalMask.BitRangeStart; checkOptional.Checked && i >= 0 && i <= bbOptionalMask.BitRangeEnd; i++)
				target.optionalMask |= 1 << i;
			// The list is cleared first so no field of the old type stays behind, whatever the
			// SetAs call adds.
			target.FieldList.Clear();
			switch (SelectedType)
			{
				case Param.ParamType.BYTE:
					// A BYTE with named values gets them as fields; without any, it is set as a
					// plain BYTE.
					if (defines.Count > 0)
						target.SetAsBYTEWithDefines(checkShowHex.Checked, defines);
					else
						target.SetAsBYTE(checkShowHex.Checked);
					break;
				case Param.ParamType.WORD:
					target.SetAsWORD(checkShowHex.Checked);
					break;
				case Param.ParamType.DWORD:
					target.SetAsDWORD(checkShowHex.Checked);
					break;
				case Param.ParamType.BIT_24:
					target.SetAsBIT_24(checkShowHex.Checked);
					break;
				case Param.ParamType.ARRAY:
					target.SetAsARRAY((int)numericLen.Value, checkAscii.Checked);
					break;
				case Param.ParamType.BITMASK:
					target.SetAsBITMASK(checkLenUndeterm.Checked, (int)numericSizeByte.Value, sizeBit1, sizeBit2);
					break;
				case Param.ParamType.STRUCT_BYTE:
					target.SetAsSTRUCT_BYTE(bits);
					break;
				case Param.ParamType.CONST:
					target.SetAsCONST(defines);
					break;
				case Param.ParamType.MARKER:
					target.SetAsMARKER(defines);
					break;
				case Param.ParamType.VARIANT:
					target.SetAsVARIANT(checkLenUndeterm.Checked, (int)numericSizeByte.Value, sizeBit1, sizeBit2);
					break;
				default:
					// No SetAs exists for the other types: their values are kept as they were.
					target.paramType = SelectedType;
					if (source.TypeOfParam == SelectedType)
					{
						foreach (ParamField field in keptFields)
							target.FieldList.Add(new ParamField(target, field));
					}
					break;
			}
			target.SetChanged();
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
