/*
 * Lets the user choose whether the power management plugin adds a device, a control point, or
 * both, by editing the PowerManagement entry of a shared DLNASettings. The constructor fills that
 * entry with defaults when it is absent and loads its two flags into the checkboxes. Closing
 * writes the boxes back as a new property object.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

using DLNABuilder;

namespace PowerManagement
{
	/// <summary>
	/// Summary description for Advanced.
	/// </summary>
	public class Advanced : System.Windows.Forms.Form
	{
		
		public DLNASettings CurrentSettings;
		
		private System.Windows.Forms.CheckBox chkDevice;
		private System.Windows.Forms.CheckBox chkCP;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Advanced(DLNASettings settings)
		{
			CurrentSettings = settings;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// A missing entry gets defaults first, since reading the flags from null below would
			// throw.
			if(CurrentSettings.CustomSettings["PowerManagement"]==null)
				CurrentSettings.CustomSettings["PowerManagement"] = PowerManagementPlugin.GetDefaultProperties();

			chkDevice.Checked = ((PowerManagementProperty)CurrentSettings.CustomSettings["PowerManagement"]).isDevice;
			chkCP.Checked = ((PowerManagementProperty)CurrentSettings.CustomSettings["PowerManagement"]).isCP;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkDevice = new System.Windows.Forms.CheckBox();
			this.chkCP = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// chkDevice
			// 
			this.chkDevice.Location = new System.Drawing.Point(24, 16);
			this.chkDevice.Name = "chkDevice";
			this.chkDevice.Size = new System.Drawing.Size(280, 24);
			this.chkDevice.TabIndex = 0;
			this.chkDevice.Text = "Add power management device";
			// 
			// chkCP
			// 
			this.chkCP.Location = new System.Drawing.Point(24, 56);
			this.chkCP.Name = "chkCP";
			this.chkCP.Size = new System.Drawing.Size(280, 24);
			this.chkCP.TabIndex = 1;
			this.chkCP.Text = "Add power management control point";
			// 
			// Advanced
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(480, 262);
			this.Controls.Add(chkCP);
			this.Controls.Add(chkDevice);
			this.Name = "Advanced";
			this.Text = "Advanced";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Advanced_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		private void Advanced_Closing(object sender, CancelEventArgs e)
		{
			// With both boxes unchecked, the close is blocked and an error message is shown.
			if(!chkDevice.Checked && !chkCP.Checked)
			{
				MessageBox.Show("Please check at least one box.", "Error");
				e.Cancel = true;
			}

			// This runs even when the close was cancelled above.
			PowerManagementProperty props = new PowerManagementProperty();
			props.isDevice = chkDevice.Checked;
			props.isCP = chkCP.Checked;
			CurrentSettings.CustomSettings["PowerManagement"] = props;
		}
	}
}
