using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Intel.DeviceScriptor;

namespace DeviceScriptor
{
	/// <summary>
	/// Script command that invokes a service action.
	/// </summary>
	public partial class CommandInvokeAction : UserControl, CommandInterface
	{
		private CommandInvokeActionForm form;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel mainPanel;
		private System.Windows.Forms.Button setButton;
		private System.Windows.Forms.Label valuelabel;
		private System.Windows.Forms.ImageList serviceImageList16;
		private System.Windows.Forms.Label mainLabel;

		public ScriptHostInterface Host
		{
			get
			{
				return host;
			}
			set
			{
				host = value;
			}
		}
		public  ScriptHostInterface host = null;
		public  Hashtable Settings = new Hashtable();

		public CommandInvokeAction()
		{
			InitializeComponent();
			UpdateDisplay();
		}

		public void SerializeMSScriptCommand(ScriptHostInterface Scripthost, MSScriptTestCase cmd, int ServiceIndex)
		{
			host = Scripthost;
			// An existing form is reused here; Execute and setButton_Click create their own form
			// if none exists and dispose it afterwards.
			if(form==null)
				form = new CommandInvokeActionForm(host);
			Settings = form.SerializeMSScriptCommand (cmd, ServiceIndex);
			UpdateDisplay();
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

		#region CommandInterface Members

		public void Execute()
		{
			// A form is loaded with Settings, executed, then disposed and cleared, so every run or
			// edit starts from a fresh form.
			if(form==null)
				form = new CommandInvokeActionForm(host);
			form.Serialize = Settings;
			form.Execute();
			form.Dispose();
			form=null;
		}

		/// <summary>
		/// This is the command name that will appear on the command button
		/// </summary>
		public string CommandName
		{
			get
			{
				return "Invoke Action";
			}
		}
		
		/// <summary>
		/// This returns a Hashtable of all the settings made in the child class for this 
		/// command.
		/// It also serializes which command class this instance is of.
		/// </summary>
		public System.Collections.Hashtable Serialize
		{
			get
			{
				// Type is written into the same table that is returned, so the caller holds the
				// live Settings object.
				Settings["Type"] = typeof(CommandInvokeAction).FullName;
				return Settings;
			}
			set
			{
				// The given table is stored as is, so later changes to it by the caller show up
				// here.
				Settings = value;
				UpdateDisplay();
			}
		}



		#endregion

		private void setButton_Click(object sender, System.EventArgs e)
		{
			if(form==null)
				form = new CommandInvokeActionForm(host);
			form.Serialize = Settings;
			// The host is cast to MainForm to own the dialog, so any other host type throws here.
			if(form.ShowDialog((MainForm)host)==DialogResult.OK)
			{
				Settings = form.Serialize;
				UpdateDisplay();
			}
			form.Dispose();
			form=null;
		}

		

		/// <summary>
		/// This updates the display based on the current settings
		/// </summary>
		private void UpdateDisplay()
		{
			if(Settings.Contains("ActionName"))
			{
				mainLabel.Text = "Invoke: " +(string)Settings["ActionName"];
			}
			else
			{
				mainLabel.Text = "Invoke: Not Set";
			}
			if(Settings.Contains("ErrorAction"))
			{
				// ErrorAction is stored as an int, 0 to 2; any other value leaves the previous
				// label text, and a missing key means Ignore Errors.
				switch((int)Settings["ErrorAction"])
				{
					case 0:
						valuelabel.Text = "Ignore Errors";
						break;
					case 1:
						valuelabel.Text = "Warn on Error";
						break;
					case 2:
						valuelabel.Text = "Fail on Error";
						break;
				}
			}
			else
			{
				valuelabel.Text = "Ignore Errors";
			}

			//Load the Image in the Service Image for Invoke Action 
			if(Settings.Contains("ServiceIdentifier"))
			{
				// ServiceIdentifier doubles as the index of the button image.
				setButton.ImageIndex = (int)Settings["ServiceIdentifier"];
			}
			else
			{
				setButton.ImageIndex = 0;
			}

		}


		private void mainPanel_Click(object sender, System.EventArgs e)
		{
			OnClick( e);
		}


	}
}
