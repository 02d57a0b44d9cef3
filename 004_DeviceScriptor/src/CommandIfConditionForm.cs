/*
 * A modal dialog for editing the five settings of an IF command: variable, operation, value,
 * script state and log message. CommandIfCondition sets the public string properties before
 * ShowDialog and reads them back only on OK, which the OK button returns as the AcceptButton. Each
 * property reads and writes one control's Text directly, so the form keeps no state of its own.
 * The variable and value lists come from the host, while the operation and script state lists are
 * fixed.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Intel.DeviceScriptor;

namespace DeviceScriptor
{
	/// <summary>
	/// Dialog for setting up the IF command.
	/// </summary>
	public class CommandIfConditionForm : Form
	{
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox ValueComboBox;
		private System.Windows.Forms.ComboBox OperationCombobox;
		private System.Windows.Forms.Label labelIfVariable;
		private System.Windows.Forms.ComboBox VariableCombobox;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox ScriptStateComboBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.TextBox LogMsgTextBox;
		private System.Windows.Forms.Label MsgLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CommandIfConditionForm(ScriptHostInterface host)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The host must be non-null here. The same name list fills both lists, so the value
			// side can name a variable as well as a literal.
			string[] list = host.GetVariableList();

			VariableCombobox.Items.AddRange(list);
			ValueComboBox.Items.AddRange(list);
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
		/// Specify the variable that is used for IF Command
		/// </summary>
		public string Variable
		{
			// Returns the variable specified
			get
			{
				return VariableCombobox.Text;
			}
			set
			{
				VariableCombobox.Text = value;
			}
		}

		/// <summary>
		/// Specify the variable for specifying the value with which the variable should be compared
		/// </summary>
		public string Value
		{
			// Returns the value specified
			get
			{
				// This combo box accepts typed text, so the user can enter a literal: "abc" in
				// quotes is compared as a string, and 5 as a number when it parses.
				return ValueComboBox.Text;
			}
			set
			{
				ValueComboBox.Text = value;
			}
		}

		/// <summary>
		/// Specify the operation to perform. For Choices, refer to the OperationCombobox control items
		/// </summary>
		public string Operation
		{
			// Returns the value specified
			get
			{
				// The fixed items are the eight strings that both EvaluateCondition overloads
				// switch on.
				return OperationCombobox.Text;
			}
			set
			{
				OperationCombobox.Text = value;
			}
		}

		/// <summary>
		///  Specify the script State to set when the condition holds
		/// </summary>
		public string ScriptState
		{
			// Returns the value specified
			get
			{
				// The four items match the strings that GetScriptState maps.
				return ScriptStateComboBox.Text;
			}
			set
			{
				ScriptStateComboBox.Text = value;
			}
		}

		/// <summary>
		/// Specify the Message that should be set on Fail/Warning
		/// </summary>
		public string LogMessage
		{
			// Returns the value specified
			get
			{
				return LogMsgTextBox.Text;
			}
			set
			{
				LogMsgTextBox.Text = value;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CommandIfConditionForm));
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.ValueComboBox = new System.Windows.Forms.ComboBox();
			this.OperationCombobox = new System.Windows.Forms.ComboBox();
			this.labelIfVariable = new System.Windows.Forms.Label();
			this.VariableCombobox = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ScriptStateComboBox = new System.Windows.Forms.ComboBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.LogMsgTextBox = new System.Windows.Forms.TextBox();
			this.MsgLabel = new System.Windows.Forms.Label();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(272, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(168, 16);
			this.label4.TabIndex = 1031;
			this.label4.Text = "Value/Variable";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(184, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 16);
			this.label3.TabIndex = 1030;
			this.label3.Text = "Operation";
			// 
			// ValueComboBox
			// 
			this.ValueComboBox.ItemHeight = 13;
			this.ValueComboBox.Location = new System.Drawing.Point(280, 32);
			this.ValueComboBox.Name = "ValueComboBox";
			this.ValueComboBox.Size = new System.Drawing.Size(168, 21);
			this.ValueComboBox.TabIndex = 1029;
			// 
			// OperationCombobox
			// 
			this.OperationCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.OperationCombobox.ItemHeight = 13;
			this.OperationCombobox.Items.AddRange(new object[] {
																   "==",
																   "!=",
																   ">",
																   "<",
																   ">=",
																   "<=",
																   "Contains",
																   "Does not contain"});
			this.OperationCombobox.Location = new System.Drawing.Point(184, 32);
			this.OperationCombobox.Name = "OperationCombobox";
			this.OperationCombobox.Size = new System.Drawing.Size(88, 21);
			this.OperationCombobox.TabIndex = 1028;
			// 
			// labelIfVariable
			// 
			this.labelIfVariable.Location = new System.Drawing.Point(24, 16);
			this.labelIfVariable.Name = "labelIfVariable";
			this.labelIfVariable.Size = new System.Drawing.Size(160, 16);
			this.labelIfVariable.TabIndex = 1027;
			this.labelIfVariable.Text = "Variable";
			// 
			// VariableCombobox
			// 
			this.VariableCombobox.ItemHeight = 13;
			this.VariableCombobox.Location = new System.Drawing.Point(16, 32);
			this.VariableCombobox.Name = "VariableCombobox";
			this.VariableCombobox.Size = new System.Drawing.Size(160, 21);
			this.VariableCombobox.TabIndex = 1026;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(8, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(448, 64);
			this.groupBox1.TabIndex = 1032;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Condition";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.MsgLabel,
																					this.LogMsgTextBox,
																					this.ScriptStateComboBox});
			this.groupBox2.Location = new System.Drawing.Point(8, 72);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(448, 88);
			this.groupBox2.TabIndex = 1033;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "ScriptOperation";
			// 
			// ScriptStateComboBox
			// 
			this.ScriptStateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ScriptStateComboBox.Items.AddRange(new object[] {
																	 "Continue",
																	 "Skip",
																	 "Warning-Continue",
																	 "Fail-Stop"});
			this.ScriptStateComboBox.Location = new System.Drawing.Point(8, 16);
			this.ScriptStateComboBox.Name = "ScriptStateComboBox";
			this.ScriptStateComboBox.Size = new System.Drawing.Size(432, 21);
			this.ScriptStateComboBox.TabIndex = 3;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(264, 168);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(96, 24);
			this.cancelButton.TabIndex = 1035;
			this.cancelButton.Text = "Cancel";
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(360, 168);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(96, 24);
			this.okButton.TabIndex = 1034;
			this.okButton.Text = "OK";
			// 
			// LogMsgTextBox
			// 
			this.LogMsgTextBox.Location = new System.Drawing.Point(8, 56);
			this.LogMsgTextBox.Name = "LogMsgTextBox";
			this.LogMsgTextBox.Size = new System.Drawing.Size(432, 20);
			this.LogMsgTextBox.TabIndex = 4;
			this.LogMsgTextBox.Text = "";
			// 
			// MsgLabel
			// 
			this.MsgLabel.Location = new System.Drawing.Point(8, 36);
			this.MsgLabel.Name = "MsgLabel";
			this.MsgLabel.Size = new System.Drawing.Size(328, 16);
			this.MsgLabel.TabIndex = 5;
			this.MsgLabel.Text = "Message";
			this.MsgLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CommandIfConditionForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(464, 198);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cancelButton,
																		  this.okButton,
																		  this.groupBox2,
																		  this.label4,
																		  this.label3,
																		  this.ValueComboBox,
																		  this.OperationCombobox,
																		  this.labelIfVariable,
																		  this.VariableCombobox,
																		  this.groupBox1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CommandIfConditionForm";
			this.Text = "IF Command";
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
