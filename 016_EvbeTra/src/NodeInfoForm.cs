/*
 * Lets the user pick a basic, generic and specific device type and tick command classes, then
 * shows the resulting node information bytes. Choosing a generic device refills the specific list.
 * Every change of a choice or a tick calls ShowNodeInfo, which rebuilds the text from the current
 * selections.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace EvbeTra
{
	/// <summary>
	/// Builds the node information of a device from the definitions: the basic, generic and
	/// specific device type keys followed by the keys of the supported command classes, shown as
	/// hex bytes and as a C array.
	/// </summary>
	public class NodeInfoForm : Form
	{
		private ComboBox comboBasic = new ComboBox();
		private ComboBox comboGeneric = new ComboBox();
		private ComboBox comboSpecific = new ComboBox();
		private CheckedListBox listClasses = new CheckedListBox();
		private TextBox textNodeInfo = new TextBox();

		public NodeInfoForm(SortedList<string, BasicDevice> basicDeviceList, SortedList<string, GenericDevice> genericDeviceList, SortedList<string, CommandClass> commandClassList)
		{
			Text = "Generate Node Info";
			ClientSize = new Size(520, 420);
			StartPosition = FormStartPosition.CenterParent;
			int top = 12;
			// Three label and combo rows, 28 pixels apart; top ends at 96, where the class list
			// starts.
			foreach (ComboBox combo in new ComboBox[] { comboBasic, comboGeneric, comboSpecific })
			{
				Label label = new Label();
				label.Text = combo == comboBasic ? "Basic device" : (combo == comboGeneric ? "Generic device" : "Specific device");
				label.SetBounds(12, top + 3, 110, 16);
				combo.DropDownStyle = ComboBoxStyle.DropDownList;
				combo.FormattingEnabled = true;
				combo.SetBounds(128, top, 380, 21);
				combo.SelectedIndexChanged += new EventHandler(Selection_Changed);
				Controls.Add(label);
				Controls.Add(combo);
				top += 28;
			}
			foreach (BasicDevice bd in basicDeviceList.Values)
				comboBasic.Items.Add(bd);
			foreach (GenericDevice gd in genericDeviceList.Values)
				comboGeneric.Items.Add(gd);
			// All four lists show an item as its tree text and key, such as "name (0x20)".
			comboBasic.Format += new ListControlConvertEventHandler(FormatItem);
			comboGeneric.Format += new ListControlConvertEventHandler(FormatItem);
			comboSpecific.Format += new ListControlConvertEventHandler(FormatItem);
			listClasses.SetBounds(12, top, 496, 220);
			listClasses.CheckOnClick = true;
			listClasses.FormattingEnabled = true;
			listClasses.Format += new ListControlConvertEventHandler(FormatItem);
			foreach (CommandClass cc in commandClassList.Values)
				listClasses.Items.Add(cc);
			// ItemCheck is raised before the checked state changes, so ShowNodeInfo is queued with
			// BeginInvoke and reads CheckedItems after the change.
			listClasses.ItemCheck += delegate { BeginInvoke(new MethodInvoker(ShowNodeInfo)); };
			textNodeInfo.Multiline = true;
			textNodeInfo.ReadOnly = true;
			textNodeInfo.SetBounds(12, top + 228, 496, 80);
			Controls.Add(listClasses);
			Controls.Add(textNodeInfo);
		}

		private void FormatItem(object sender, ListControlConvertEventArgs e)
		{
			ZWClass zw = (ZWClass)e.ListItem;
			e.Value = string.Format("{0} (0x{1:X2})", zw.GetTreeText(), zw.Key);
		}

		private void Selection_Changed(object sender, EventArgs e)
		{
			if (sender == comboGeneric)
			{
				// Clearing drops the specific choice, which then counts as 0x00 until a new one is
				// picked.
				comboSpecific.Items.Clear();
				foreach (SpecificDevice sd in ((GenericDevice)comboGeneric.SelectedItem).SpecificDeviceList.Values)
					comboSpecific.Items.Add(sd);
			}
			ShowNodeInfo();
		}

		/// <summary>
		/// A device type not chosen counts as 0x00.
		/// </summary>
		public void ShowNodeInfo()
		{
			List<int> bytes = new List<int>();
			foreach (ComboBox combo in new ComboBox[] { comboBasic, comboGeneric, comboSpecific })
				bytes.Add(combo.SelectedItem != null ? ((ZWClass)combo.SelectedItem).Key : 0);
			foreach (CommandClass cc in listClasses.CheckedItems)
				bytes.Add(cc.Key);
			StringBuilder hex = new StringBuilder();
			StringBuilder array = new StringBuilder();
			foreach (int b in bytes)
			{
				hex.AppendFormat("{0:X2} ", b);
				// Keys 0x04, 0x10, 0x01 and class 0x20 give "04 10 01 20" and "{0x04, 0x10, 0x01,
				// 0x20}".
				array.AppendFormat("{0}0x{1:X2}", array.Length == 0 ? "" : ", ", b);
			}
			// Trim drops the space after the last byte, and \r\n is the line break the multiline
			// TextBox shows.
			textNodeInfo.Text = hex.ToString().Trim() + "\r\n{" + array + "}";
		}
	}
}
