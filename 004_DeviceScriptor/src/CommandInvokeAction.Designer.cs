using System;
using System.Drawing;
using System.Windows.Forms;

namespace DeviceScriptor
{
	public partial class CommandInvokeAction
	{
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainPanel = new System.Windows.Forms.Panel();
			this.setButton = new System.Windows.Forms.Button();
			this.valuelabel = new System.Windows.Forms.Label();
			this.mainLabel = new System.Windows.Forms.Label();
			this.serviceImageList16 = new System.Windows.Forms.ImageList(this.components);
			this.mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// serviceImageList16 (blank placeholder images, one a service slot)
			// 
			this.serviceImageList16.ImageSize = new System.Drawing.Size(16, 16);
			for (int i = 0; i < 4; i++)
				this.serviceImageList16.Images.Add(new System.Drawing.Bitmap(16, 16));
			// 
			// mainPanel
			// 
			this.mainPanel.BackColor = System.Drawing.Color.Transparent;
			this.mainPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.mainPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.setButton,
																					this.valuelabel,
																					this.mainLabel});
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(280, 36);
			this.mainPanel.TabIndex = 0;
			this.mainPanel.Click += new System.EventHandler(this.mainPanel_Click);
			// 
			// setButton
			// 
			this.setButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.setButton.BackColor = System.Drawing.SystemColors.Control;
			this.setButton.ImageList = this.serviceImageList16;
			this.setButton.Location = new System.Drawing.Point(236, 1);
			this.setButton.Name = "setButton";
			this.setButton.Size = new System.Drawing.Size(36, 30);
			this.setButton.TabIndex = 3;
			this.setButton.Text = "SET";
			this.setButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.setButton.Click += new System.EventHandler(this.setButton_Click);
			// 
			// valuelabel
			// 
			this.valuelabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.valuelabel.BackColor = System.Drawing.Color.Transparent;
			this.valuelabel.Location = new System.Drawing.Point(8, 16);
			this.valuelabel.Name = "valuelabel";
			this.valuelabel.Size = new System.Drawing.Size(224, 16);
			this.valuelabel.TabIndex = 2;
			this.valuelabel.Click += new System.EventHandler(this.mainPanel_Click);
			// 
			// mainLabel
			// 
			this.mainLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.mainLabel.BackColor = System.Drawing.Color.Transparent;
			this.mainLabel.Location = new System.Drawing.Point(8, 2);
			this.mainLabel.Name = "mainLabel";
			this.mainLabel.Size = new System.Drawing.Size(224, 16);
			this.mainLabel.TabIndex = 1;
			this.mainLabel.Click += new System.EventHandler(this.mainPanel_Click);
			// 
			// CommandInvokeAction
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.mainPanel});
			this.Name = "CommandInvokeAction";
			this.Size = new System.Drawing.Size(280, 36);
			this.mainPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
