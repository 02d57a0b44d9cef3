/*
 * Dialog that edits one command's variable name, operator and value in three combo boxes. The
 * constructor fills the variable box from the host's writable variables and the value box from all
 * variables. The Variable, Operation and Value properties read and write the combo boxes' Text, so
 * callers set them before ShowDialog and read them back after OK.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CT;

namespace DeviceScriptor
{
	public class CommandArithmeticOperationForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox VariablecomboBox;
		private System.Windows.Forms.ComboBox ValuecomboBox;
		private System.Windows.Forms.ComboBox OperationComboBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CommandArithmeticOperationForm));
			this.VariablecomboBox = new System.Windows.Forms.ComboBox();
			this.ValuecomboBox = new System.Windows.Forms.ComboBox();
			this.OperationComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// VariablecomboBox
			// 
			this.VariablecomboBox.Location = new System.Drawing.Point(8, 24);
			this.VariablecomboBox.Name = "VariablecomboBox";
			this.VariablecomboBox.Size = new System.Drawing.Size(168, 21);
			this.VariablecomboBox.TabIndex = 0;
			// 
			// ValuecomboBox
			// 
			this.ValuecomboBox.Location = new System.Drawing.Point(264, 24);
			this.ValuecomboBox.Name = "ValuecomboBox";
			this.ValuecomboBox.Size = new System.Drawing.Size(168, 21);
			this.ValuecomboBox.TabIndex = 1;
			// 
			// OperationComboBox
			// 
			this.OperationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.OperationComboBox.Items.AddRange(new object[] {
																   "=",
																   "+=",
																   "-="});
			this.OperationComboBox.Location = new System.Drawing.Point(184, 24);
			this.OperationComboBox.Name = "OperationComboBox";
			this.OperationComboBox.Size = new System.Drawing.Size(72, 21);
			this.OperationComboBox.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Variable";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(184, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "Operation";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(264, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(160, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "Variable/Values";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(240, 56);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(96, 24);
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Text = "Cancel";
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(336, 56);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(96, 24);
			this.okButton.TabIndex = 7;
			this.okButton.Text = "OK";
			// 
			// CommandArithmeticOperationForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(440, 86);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.okButton,
																		  this.cancelButton,
																		  this.label3,
																		  this.label2,
																		  this.label1,
																		  this.OperationComboBox,
																		  this.ValuecomboBox,
																		  this.VariablecomboBox});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CommandArithmeticOperationForm";
			this.Text = "Arithmetic Operation Command";
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The host must be non-null; the variable lists are read once here and are not refreshed
		/// while the dialog is open.
		/// </summary>
		public CommandArithmeticOperationForm(ScriptHostInterface host)
		{
			InitializeComponent();
			string[] List = host.GetVariableList();
			VariablecomboBox.Items.AddRange(host.GetWritableVariableList());
			ValuecomboBox.Items.AddRange(List);
		}

		public string Variable
		{
			get { return VariablecomboBox.Text; }
			set { VariablecomboBox.Text = value; }
		}

		public string Operation
		{
			get { return OperationComboBox.Text; }
			set { OperationComboBox.Text = value; }
		}

		public string Value
		{
			get { return ValuecomboBox.Text; }
			set { ValuecomboBox.Text = value; }
		}
	}
}
