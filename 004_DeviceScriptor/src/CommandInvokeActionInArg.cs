/*
 * Shows one action argument as a row and turns the user's entry into the value used when the
 * action is called. The constructor labels the row with the state variable's type and the argument
 * name, picks a direction icon from the host's image list, and offers allowed or boolean values
 * when the type has them. inputComboBox chooses between a literal (index 0, valueComboBox) and a
 * script variable (index 1, variablesComboBox). GetUPnPArgument reads whichever is chosen and
 * converts it to the state variable's type.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Intel.UPNP;
using Intel.DeviceScriptor;

namespace DeviceScriptor
{
	/// <summary>
	/// Summary description for CommandInvokeActionInArg.
	/// </summary>
	public partial class CommandInvokeActionInArg : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// GetUPnPArgument returns this same object after overwriting its DataValue, so each call
		/// replaces the previous value.
		/// </summary>
		private Intel.UPNP.UPnPArgument arg = null;
		private ScriptHostInterface host = null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label actionNameLabel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox argDirPictureBox;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.ComboBox inputComboBox;
		private System.Windows.Forms.ComboBox valueComboBox;
		private System.Windows.Forms.ComboBox variablesComboBox;

		public UPnPArgument UPnPArgument {get{return arg;}}
		public int InvokeAction {get{return inputComboBox.SelectedIndex;} set{inputComboBox.SelectedIndex = value;}}
		public string InvokeValue {get{return valueComboBox.Text;} set{valueComboBox.Text = value;}}
		public string InvokeVariable {get{return variablesComboBox.Text;} set {variablesComboBox.Text = value;}}
		
		public CommandInvokeActionInArg(Intel.UPNP.UPnPArgument argument, ScriptHostInterface host)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			arg = argument;
			this.host = host;
			actionNameLabel.Text = "(" + arg.RelatedStateVar.ValueType + ") "  + arg.Name;
			toolTip.SetToolTip(actionNameLabel,"(" + arg.RelatedStateVar.ValueType + ") " + arg.Name);
			// IsReturnValue is tested first, so a return argument gets image 2 whatever its
			// direction; "in" gets 0, "out" gets 1, and any other direction also falls back to 2.
			if (arg.IsReturnValue)
			{
				argDirPictureBox.Image = ((MainForm)host).actionImageList.Images[2];
				toolTip.SetToolTip(argDirPictureBox,"Return argument");
			}
			else if (arg.Direction == "in")
			{
				argDirPictureBox.Image = ((MainForm)host).actionImageList.Images[0];
				toolTip.SetToolTip(argDirPictureBox,"Input argument");
			}
			else if (arg.Direction == "out")
			{
				argDirPictureBox.Image = ((MainForm)host).actionImageList.Images[1];
				toolTip.SetToolTip(argDirPictureBox,"Ouput argument");
			}
			else
			{
				argDirPictureBox.Image = ((MainForm)host).actionImageList.Images[2];
				toolTip.SetToolTip(argDirPictureBox,"Return argument");
			}

			// Allowed string values take priority; a boolean type gets True and False, and any
			// other type leaves the list empty for free text.
			if (arg.RelatedStateVar != null && arg.RelatedStateVar.AllowedStringValues != null)
				valueComboBox.Items.AddRange(arg.RelatedStateVar.AllowedStringValues);
			else if (arg.RelatedStateVar.GetNetType() == typeof(System.Boolean))
			{
				valueComboBox.Items.Add("True");
				valueComboBox.Items.Add("False");
			}

			inputComboBox.SelectedIndex = 0;
			variablesComboBox.Visible = false;
			valueComboBox.Visible = true;
			// Filled once here, so variables added to the host later do not appear in this row.
			variablesComboBox.Items.AddRange(host.GetWritableVariableList());
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// With index 1, the named script variable's current value is fetched at call time. The
		/// text is then parsed into the state variable's .NET type, and any failure returns null
		/// instead of throwing.
		/// </summary>
		public Intel.UPNP.UPnPArgument GetUPnPArgument()
		{
			try
			{
				string strValue = InvokeValue;
				if (InvokeAction == 1)
					strValue = host.GetScriptVariable(InvokeVariable);
				arg.DataValue = Intel.UPNP.UPnPService.CreateObjectInstance(Intel.UPNP.UPnPStateVariable.ConvertFromUPnPType(arg.RelatedStateVar.ValueType),strValue);
				return arg;
			}
			catch (Exception)
			{
				return null;
			}
		}

		private void inputComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Any index other than 0 or 1 hides both boxes.
			variablesComboBox.Visible = (inputComboBox.SelectedIndex==1);
			valueComboBox.Visible = (inputComboBox.SelectedIndex==0);
		}
		
	}
}
