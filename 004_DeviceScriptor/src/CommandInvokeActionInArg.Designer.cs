using System;
using System.Drawing;
using System.Windows.Forms;

namespace DeviceScriptor
{
	public partial class CommandInvokeActionInArg
	{
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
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
			// CommandInvokeActionInArg
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel1});
			this.Name = "CommandInvokeActionInArg";
			this.Size = new System.Drawing.Size(448, 28);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
