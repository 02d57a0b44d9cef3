using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Intel.UPNP;
using Intel.DeviceScriptor;

namespace DeviceScriptor
{
	/// <summary>
	/// Row of an out or return argument: its received value is checked against a value
	/// (InvokeAction 0; an empty value accepts any) or stored in a script variable (InvokeAction 1).
	/// </summary>
	public class CommandInvokeActionOutArg : System.Windows.Forms.UserControl
	{
		private Intel.UPNP.UPnPArgument arg = null;
		private ScriptHostInterface host = null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label actionNameLabel;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox argDirPictureBox;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.ComboBox inputComboBox;
		private System.Windows.Forms.ComboBox valueComboBox;
		private System.Windows.Forms.ComboBox variablesComboBox;

		public UPnPArgument UPnPArgument {get{return arg;}}
		public int InvokeAction {get{return inputComboBox.SelectedIndex;} set{inputComboBox.SelectedIndex = value;}}
		/// <summary>The value to check against, or the variable to store in, following InvokeAction.</summary>
		public string InvokeValue
		{
			get {return InvokeAction == 1 ? variablesComboBox.Text : valueComboBox.Text;}
			set {valueComboBox.Text = value; variablesComboBox.Text = value;}
		}

		public CommandInvokeActionOutArg(Intel.UPNP.UPnPArgument argument, ScriptHostInterface host)
		{
			InitializeComponent();

			arg = argument;
			this.host = host;
			actionNameLabel.Text = "(" + arg.RelatedStateVar.ValueType + ") "  + arg.Name;
			toolTip.SetToolTip(actionNameLabel,"(" + arg.RelatedStateVar.ValueType + ") " + arg.Name);
			if (arg.IsReturnValue)
			{
				argDirPictureBox.Image = ((MainForm)host).actionImageList.Images[2];
				toolTip.SetToolTip(argDirPictureBox,"Return argument");
			}
			else
			{
				argDirPictureBox.Image = ((MainForm)host).actionImageList.Images[1];
				toolTip.SetToolTip(argDirPictureBox,"Ouput argument");
			}

			if (arg.RelatedStateVar.AllowedStringValues != null)
				valueComboBox.Items.AddRange(arg.RelatedStateVar.AllowedStringValues);
			else if (arg.RelatedStateVar.GetNetType() == typeof(System.Boolean))
			{
				valueComboBox.Items.Add("True");
				valueComboBox.Items.Add("False");
			}

			inputComboBox.SelectedIndex = 0;
			variablesComboBox.Visible = false;
			valueComboBox.Visible = true;
			variablesComboBox.Items.AddRange(host.GetWritableVariableList());
		}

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

		/// <summary>The argument to invoke with; the invoke fills its DataValue.</summary>
		public Intel.UPNP.UPnPArgument GetUPnPArgument()
		{
			arg.DataValue = null;
			return arg;
		}

		/// <summary>
		/// Takes the received value: false when it differs from the value to check against; stores it
		/// when a variable is named.
		/// </summary>
		public bool SetExecValue(object value)
		{
			string text = value == null ? "" : value.ToString();
			if (InvokeValue == null || InvokeValue.Length == 0)
				return true;
			if (InvokeAction == 1)
			{
				host.SetScriptVariable(InvokeValue, text);
				return true;
			}
			return text == InvokeValue;
		}

		private void inputComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			variablesComboBox.Visible = (inputComboBox.SelectedIndex==1);
			valueComboBox.Visible = (inputComboBox.SelectedIndex==0);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.argDirPictureBox = new System.Windows.Forms.PictureBox();
			this.actionNameLabel = new System.Windows.Forms.Label();
			this.inputComboBox = new System.Windows.Forms.ComboBox();
			this.valueComboBox = new System.Windows.Forms.ComboBox();
			this.variablesComboBox = new System.Windows.Forms.ComboBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.variablesComboBox,
																				 this.valueComboBox,
																				 this.inputComboBox,
																				 this.actionNameLabel,
																				 this.argDirPictureBox});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(448, 28);
			this.panel1.TabIndex = 0;
			// 
			// argDirPictureBox
			// 
			this.argDirPictureBox.Location = new System.Drawing.Point(4, 5);
			this.argDirPictureBox.Name = "argDirPictureBox";
			this.argDirPictureBox.Size = new System.Drawing.Size(16, 16);
			this.argDirPictureBox.TabIndex = 0;
			this.argDirPictureBox.TabStop = false;
			// 
			// actionNameLabel
			// 
			this.actionNameLabel.Location = new System.Drawing.Point(24, 6);
			this.actionNameLabel.Name = "actionNameLabel";
			this.actionNameLabel.Size = new System.Drawing.Size(160, 16);
			this.actionNameLabel.TabIndex = 1;
			// 
			// inputComboBox
			// 
			this.inputComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.inputComboBox.Items.AddRange(new object[] {
																"Value",
																"Variable"});
			this.inputComboBox.Location = new System.Drawing.Point(188, 3);
			this.inputComboBox.Name = "inputComboBox";
			this.inputComboBox.Size = new System.Drawing.Size(80, 21);
			this.inputComboBox.TabIndex = 2;
			this.inputComboBox.SelectedIndexChanged += new System.EventHandler(this.inputComboBox_SelectedIndexChanged);
			// 
			// valueComboBox
			// 
			this.valueComboBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.valueComboBox.Location = new System.Drawing.Point(272, 3);
			this.valueComboBox.Name = "valueComboBox";
			this.valueComboBox.Size = new System.Drawing.Size(168, 21);
			this.valueComboBox.TabIndex = 3;
			// 
			// variablesComboBox
			// 
			this.variablesComboBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.variablesComboBox.Location = new System.Drawing.Point(272, 3);
			this.variablesComboBox.Name = "variablesComboBox";
			this.variablesComboBox.Size = new System.Drawing.Size(168, 21);
			this.variablesComboBox.TabIndex = 4;
			// 
			// CommandInvokeActionOutArg
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel1});
			this.Name = "CommandInvokeActionOutArg";
			this.Size = new System.Drawing.Size(448, 28);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
