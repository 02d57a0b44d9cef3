/*
 * Shows the application's About dialog. The constructor builds the controls through
 * InitializeComponent, the Load handler writes the running product version into label1, and
 * clicking the link label launches a fixed web address.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DeviceScriptor
{
	public partial class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.PictureBox pictureBox2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AboutForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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

		private void AboutForm_Load(object sender, System.EventArgs e)
		{
			// The version is read from the running application when the form loads, not fixed at
			// design time.
			label1.Text = "Version " + System.Windows.Forms.Application.ProductVersion;
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Passing a URL to Process.Start lets the shell open it with the registered handler.
			System.Diagnostics.Process.Start("http://www.vendor.example");
		}
	}
}
