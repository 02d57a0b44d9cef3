/*
 * Edits and runs one script step that calls an action on a UPnP service held by the script host.
 * The service is chosen by cycling serviceButton's image index, which is also the index into
 * host.ScriptServices. That choice fills actionsComboBox, and picking an action rebuilds
 * argumentsPanel with one input or output control per argument. Serialize turns the form into a
 * Hashtable and back in a fixed order: service, then action list, then action, then argument
 * values, because each step rebuilds what the next one fills. Execute reads the same controls to
 * call the action and report the result to the host.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Intel.UPNP;
using Intel.DeviceScriptor;

namespace DeviceScriptor
{
	/// <summary>
	/// Summary description for CommandInvokeActionForm.
	/// </summary>
	public class CommandInvokeActionForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The constructor and SerializeMSScriptCommand cast this to MainForm for its image list,
		/// so it must be a MainForm instance; the rest of the form uses it for services, state and
		/// response reporting.
		/// </summary>
		public ScriptHostInterface host;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button serviceButton;
		private System.Windows.Forms.ComboBox actionsComboBox;
		private System.Windows.Forms.Panel argumentsPanel;
		private System.Windows.Forms.ComboBox onErrorComboBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CommandInvokeActionForm(ScriptHostInterface host)
		{
			//
			// Required for Windows Form Designer support
			//
			this.host = host;
			InitializeComponent();
			// The image list must be attached before ImageIndex is set; index 0 selects the first
			// of the host's script services, and error choice 1 (warning) is the default.
			serviceButton.ImageList = ((MainForm)host).serviceImageList32;
			serviceButton.ImageIndex = 0;
			onErrorComboBox.SelectedIndex = 1;
		}

		/// <summary>
		/// Loads an imported command into the form and returns the table it built, with
		/// ServiceIndex picking the service as ServiceIdentifier does. Only input arguments are
		/// carried over, each as a literal value keyed by name, and assigning the table to
		/// Serialize rebuilds the controls and fills them.
		/// </summary>
		public Hashtable SerializeMSScriptCommand(MSScriptTestCase cmd,int ServiceIndex)
		{
			serviceButton.ImageList = ((MainForm)host).serviceImageList32;
			serviceButton.ImageIndex = ServiceIndex;
			onErrorComboBox.SelectedIndex = 1;

			// The action list of the service is filled first, so the name can select its entry.
			UpdateActionList(false);
			ActionName = cmd.ActionName;

			Hashtable info = new Hashtable();
			info["ServiceIdentifier"] = ServiceIdentifier;
			info["ErrorAction"] = ErrorAction;
			// A command without an action name yields a table holding only the service and the
			// error choice.
			if (cmd.ActionName != null && cmd.ActionName.Length > 0)
			{
				info["ActionName"] = cmd.ActionName; 
				Hashtable ArgInfo = new Hashtable();
				if (cmd.InArgList != null)
				{
					for (int i=0;i<cmd.InArgList.Count;i++)
					{
					if (cmd.InArgList[i]!=null)
						{
							ArgInInfo inArgInfo = new ArgInInfo();
							inArgInfo.name = ((MSScriptTestCase.ArgInfo)(cmd.InArgList[i])).ArgName;
							inArgInfo.argaction = 0;//mark as invoke value
							inArgInfo.argvalue = ((MSScriptTestCase.ArgInfo)(cmd.InArgList[i])).ArgValue;
							inArgInfo.argvariable = null;
							// Keyed by argument name, so a repeated name keeps only its last
							// value.
							ArgInfo[inArgInfo.name] = inArgInfo;
						}
					}
					if (info.Count>0) info["Args"] = ArgInfo; 
				}
			}
			if (info!=null) this.Serialize = info;
			return info;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CommandInvokeActionForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.serviceButton = new System.Windows.Forms.Button();
			this.onErrorComboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.actionsComboBox = new System.Windows.Forms.ComboBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.argumentsPanel = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
						this.serviceButton,
						this.onErrorComboBox,
						this.label2,
						this.label1,
						this.actionsComboBox});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(466, 64);
			this.panel1.TabIndex = 10;
			// 
			// serviceButton
			// 
			this.serviceButton.Location = new System.Drawing.Point(8, 8);
			this.serviceButton.Name = "serviceButton";
			this.serviceButton.Size = new System.Drawing.Size(48, 48);
			this.serviceButton.TabIndex = 14;
			this.serviceButton.Click += new System.EventHandler(this.serviceButton_Click);
			// 
			// onErrorComboBox
			// 
			this.onErrorComboBox.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Bottom);
			this.onErrorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.onErrorComboBox.Items.AddRange(new object[] {
						"Continue script without error",
						"Continue script, set script result to warning",
						"Halt script, set script result to fail"});
			this.onErrorComboBox.Location = new System.Drawing.Point(144, 32);
			this.onErrorComboBox.Name = "onErrorComboBox";
			this.onErrorComboBox.Size = new System.Drawing.Size(312, 21);
			this.onErrorComboBox.TabIndex = 13;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(64, 36);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 12;
			this.label2.Text = "On Error";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(64, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 11;
			this.label1.Text = "Invoke Action";
			// 
			// actionsComboBox
			// 
			this.actionsComboBox.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Bottom);
			this.actionsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.actionsComboBox.Location = new System.Drawing.Point(144, 8);
			this.actionsComboBox.Name = "actionsComboBox";
			this.actionsComboBox.Size = new System.Drawing.Size(312, 21);
			this.actionsComboBox.TabIndex = 10;
			this.actionsComboBox.SelectedIndexChanged += new System.EventHandler(this.actionsComboBox_SelectedIndexChanged);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.Control;
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
						this.cancelButton,
						this.okButton});
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 392);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(466, 40);
			this.panel2.TabIndex = 11;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(264, 8);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(96, 24);
			this.cancelButton.TabIndex = 10;
			this.cancelButton.Text = "Cancel";
			// 
			// okButton
			// 
			this.okButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(360, 8);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(96, 24);
			this.okButton.TabIndex = 9;
			this.okButton.Text = "OK";
			// 
			// argumentsPanel
			// 
			this.argumentsPanel.AutoScroll = true;
			this.argumentsPanel.BackColor = System.Drawing.SystemColors.ControlDark;
			this.argumentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.argumentsPanel.Location = new System.Drawing.Point(0, 64);
			this.argumentsPanel.Name = "argumentsPanel";
			this.argumentsPanel.Size = new System.Drawing.Size(466, 328);
			this.argumentsPanel.TabIndex = 12;
			// 
			// CommandInvokeActionForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(466, 432);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
						this.argumentsPanel,
						this.panel2,
						this.panel1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CommandInvokeActionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Invoke Action";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region properties

		/// <summary>
		/// The button's image index doubles as the index into host.ScriptServices, so changing it
		/// switches the service that UpdateActionList, UpdateArgumentsPanel and Execute use.
		/// </summary>
		public int ServiceIdentifier
		{
			get {return serviceButton.ImageIndex;}
			set {serviceButton.ImageIndex = value;}
		}

		/// <summary>
		/// Index into onErrorComboBox: 0 continues silently, 1 sets a warning, 2 halts, as Execute
		/// interprets it.
		/// </summary>
		public int ErrorAction
		{
			get {return onErrorComboBox.SelectedIndex;}
			set {onErrorComboBox.SelectedIndex  = value;}
		}

		/// <summary>
		/// When the text matches a listed action, the selection changes, SelectedIndexChanged fires
		/// and argumentsPanel is rebuilt for that action.
		/// </summary>
		public string ActionName
		{
			get {return actionsComboBox.Text;}
			set {actionsComboBox.Text = value;}
		}

		/// <summary>
		/// The getter takes Args from the live argument controls, so it holds only the action now
		/// shown. In the setter, missing keys fall back to service 0, warning, and the first
		/// action.
		/// </summary>
		public Hashtable Serialize
		{
			get
			{
				Hashtable Info = new Hashtable();
				Info["ServiceIdentifier"] = ServiceIdentifier;
				Info["ErrorAction"] = ErrorAction;
				if (ActionName !=null && ActionName.Length > 0) Info["ActionName"] = ActionName; 
				Info["Args"] = GetArgumentPanelInfo();
				return Info;
			}
			set
			{
				Hashtable Info = value;
				//1. set services list. then , onError list
				if(Info.ContainsKey("ServiceIdentifier")) ServiceIdentifier = (int)Info["ServiceIdentifier"]; else ServiceIdentifier = 0;
				// The action list must be refilled for the new service before the action name can
				// select an entry; false leaves the selection to the name set below.
				UpdateActionList(false);
				if(Info.ContainsKey("ErrorAction")) ErrorAction = (int)Info["ErrorAction"]; else ErrorAction = 1;

				if(Info.ContainsKey("ActionName")) ActionName = (string)Info["ActionName"]; else ActionName = "";
				// With no stored name, selecting the first entry still builds an argument panel.
				if (ActionName.Length==0 && actionsComboBox.Items.Count>0) actionsComboBox.SelectedIndex = 0;
				
				// Runs last, because selecting the action above is what creates the controls these
				// values are written into.
				if(Info.ContainsKey("Args")) SetArgumentPanelInfo((Hashtable)Info["Args"]);

			}
		}

		
		/// <summary>
		/// Stored as values in the Args table. The separate in and out struct types let
		/// SetArgumentPanelInfo match each entry to the right kind of control, and [Serializable]
		/// lets the table go through .NET serialization.
		/// </summary>
		[Serializable]
		private struct ArgInInfo
		{
		public string name;
		/// <summary>
		/// Mirrors the control's InvokeAction: 0 uses argvalue, 1 reads the script variable named
		/// in argvariable.
		/// </summary>
		public int argaction;
		public string argvalue;
		public string argvariable;
		}

		[Serializable]
		private struct ArgOutInfo
		{
			public string name;
			public int argaction;
			public string argvalue;
		}

		#endregion

		#region event methods

		private void okButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void serviceButton_Click(object sender, System.EventArgs e)
		{
			// Cycles through four service slots, so from index 3, (3 + 1) % 4 gives 0; true then
			// selects the first action of the new service.
			serviceButton.ImageIndex = (serviceButton.ImageIndex + 1)%4;
			UpdateActionList(true);
		}

		#endregion

		#region methods

		/// <summary>
		/// Refills the action list from the service at the button's index; a slot with no service
		/// leaves the list empty. With bActionName true the first action is selected, which also
		/// rebuilds the argument panel.
		/// </summary>
		private void UpdateActionList(bool bActionName)
		{
			actionsComboBox.Items.Clear();
			//Update actions combobox
			Intel.UPNP.UPnPService s = host.ScriptServices[serviceButton.ImageIndex];
			if (s == null)
			{
				return;
			}
			foreach (Intel.UPNP.UPnPAction a in s.Actions)
			{
				actionsComboBox.Items.Add(a.ToString());
			}
			if (bActionName)
				actionsComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// After the loop, i equals the item count only when no entry matched.
		/// </summary>
		private void SelectAction(string actionName)
		{
			if (ActionName == null)
				actionsComboBox.SelectedIndex = 0;
			else
			{
				int i;
				for(i=0;i<actionsComboBox.Items.Count;i++)
				{
					if (((string)(actionsComboBox.Items[i])) == actionName)
					{
						actionsComboBox.SelectedIndex = i;
						break;
					}
				}
				if (i == actionsComboBox.Items.Count)
				{
					actionsComboBox.Items.Add(ActionName);
					actionsComboBox.SelectedIndex = 0;
				}
			}
		}

		private void UpdateArgumentsPanel()
		{
			// Each disposed control leaves the collection, so walking from the end keeps the
			// remaining indices valid.
			for (int j=argumentsPanel.Controls.Count-1;j>=0;j--)
				argumentsPanel.Controls[j].Dispose();
			argumentsPanel.Controls.Clear();
			//Get service from serviceList
			Intel.UPNP.UPnPService s = host.ScriptServices[serviceButton.ImageIndex];
			if (s==null) return;
			Intel.UPNP.UPnPAction a = null;
			foreach(Intel.UPNP.UPnPAction artemp in s.Actions)
			{
				// Matched by action Name against the combo text; with no match the panel stays
				// empty.
				if (artemp.Name == actionsComboBox.Text)
				{
					a = artemp;break;
				}
			}
			if (a==null) return;

			// Any direction other than "in" gets an output control. With Dock Top, moving each new
			// control to index 0 stacks it below the earlier ones, so rows appear in argument
			// order while the Controls collection holds them in reverse.
			foreach (Intel.UPNP.UPnPArgument arg in a.Arguments)
			{
				//out/retval
				if (arg.Direction.CompareTo("in")!=0)
				{
					CommandInvokeActionOutArg ctl = new CommandInvokeActionOutArg(arg,host);
					ctl.Dock = DockStyle.Top;
					ctl.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
					argumentsPanel.Controls.Add(ctl);
					argumentsPanel.Controls.SetChildIndex(ctl,0); //put control in argumentpanel index 0
				}
				//input argument
				else
				{
					CommandInvokeActionInArg ctl = new CommandInvokeActionInArg(arg,host);
					ctl.Dock = DockStyle.Top;
					ctl.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
					
					argumentsPanel.Controls.Add(ctl);
					argumentsPanel.Controls.SetChildIndex(ctl,0);//put control in argumentpanel index 0
				}
			}
		}

		/// <summary>
		/// Snapshots the panel into a table keyed by argument name, holding one ArgInInfo or
		/// ArgOutInfo value per control; the exact type test skips any other control.
		/// </summary>
		public Hashtable GetArgumentPanelInfo()
		{
			Hashtable t = new Hashtable();
			for (int ii=0;ii<argumentsPanel.Controls.Count;ii++)
			{
				Control ctl = argumentsPanel.Controls[ii];
				if (ctl.GetType() == typeof(CommandInvokeActionInArg))
				{
					ArgInInfo info = new ArgInInfo();
					info.name = ((CommandInvokeActionInArg)ctl).UPnPArgument.Name;
					info.argaction = ((CommandInvokeActionInArg)ctl).InvokeAction;
					info.argvalue = ((CommandInvokeActionInArg)ctl).InvokeValue;
					info.argvariable = ((CommandInvokeActionInArg)ctl).InvokeVariable;
					t[info.name] = info;
				}
				else if (ctl.GetType() == typeof(CommandInvokeActionOutArg))
				{
					ArgOutInfo info = new ArgOutInfo();
					info.name = ((CommandInvokeActionOutArg)ctl).UPnPArgument.Name;
					info.argaction = ((CommandInvokeActionOutArg)ctl).InvokeAction;
					info.argvalue = ((CommandInvokeActionOutArg)ctl).InvokeValue;
					t[info.name] = info;
				}
			}	
			return t;
		}

		/// <summary>
		/// Writes stored values back into controls that have the same argument name and the
		/// matching kind. Names with no control in the panel, for example after the action's
		/// arguments change, are ignored.
		/// </summary>
		public void SetArgumentPanelInfo(Hashtable info)
		{
			foreach(string ss in info.Keys)
			{
				for (int ii=0;ii<argumentsPanel.Controls.Count;ii++)
				{
					Control ctl = argumentsPanel.Controls[ii];
					if (ctl.GetType() == typeof(CommandInvokeActionInArg))
					{
						if (info[ss].GetType() != typeof(ArgInInfo)) continue;
						if (((CommandInvokeActionInArg)ctl).UPnPArgument.Name == ss)
						{
							((CommandInvokeActionInArg)ctl).InvokeAction = ((ArgInInfo)info[ss]).argaction;
							((CommandInvokeActionInArg)ctl).InvokeValue = ((ArgInInfo)info[ss]).argvalue;
							((CommandInvokeActionInArg)ctl).InvokeVariable= ((ArgInInfo)info[ss]).argvariable;
						}
					}
					else if (ctl.GetType() == typeof(CommandInvokeActionOutArg))
					{
						if (info[ss].GetType() != typeof(ArgOutInfo)) continue;
						if (((CommandInvokeActionOutArg)ctl).UPnPArgument.Name == ss)
						{
							((CommandInvokeActionOutArg)ctl).InvokeAction = ((ArgOutInfo)info[ss]).argaction;
							((CommandInvokeActionOutArg)ctl).InvokeValue = ((ArgOutInfo)info[ss]).argvalue;
						}
					}
				}	
			}
			
		}

		#endregion

		/// <summary>
		/// Every selection change discards the old argument controls together with the values
		/// entered in them.
		/// </summary>
		private void actionsComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateArgumentsPanel();
		}

		/// <summary>
		/// Runs the step. A missing service halts the script and a missing action is reported as
		/// response 500. Otherwise the action is called synchronously with arguments built by the
		/// panel's controls, and output values are checked afterwards.
		/// </summary>
		public void Execute()
		{
			//get upnp service
			UPnPService s = host.ScriptServices[ServiceIdentifier];
			if (s==null)
			{
				host.SetScriptState(ScriptStates.finished, "Target service no set, Halting");
				return;
			}
			//get action
			UPnPAction a = s.GetAction(ActionName);
			if (a ==null)
			{
				host.SetActionResponse(500,"Method not implemented",new TimeSpan(0));
				// Error choice 0 leaves the script state unchanged here.
				if (ErrorAction == 1)
				{
					host.SetScriptState(ScriptStates.warning, "Method \"" + ActionName + "\" not implemented");
				}
				else if (ErrorAction == 2)
				{
					host.SetScriptState(ScriptStates.finished, "Method \"" + ActionName + "\" not implemented");
				}
				return;
			}
			//invoke action
			ArrayList list = new ArrayList();
			foreach(Control ctl in argumentsPanel.Controls)
			{
				if (ctl.GetType() == typeof(CommandInvokeActionInArg))
				{
					list.Add(((CommandInvokeActionInArg) ctl).GetUPnPArgument());
				}
				if (ctl.GetType() == typeof(CommandInvokeActionOutArg))
				{
					list.Add(((CommandInvokeActionOutArg) ctl).GetUPnPArgument());
				}
			}
			// The timing covers only the InvokeSync call.
			DateTime timestart = DateTime.Now;
			object Description=null;
			try
			{
				Description = s.InvokeSync(ActionName,(UPnPArgument[])list.ToArray(typeof(UPnPArgument)));
			}
			catch (Intel.UPNP.UPnPInvokeException ex)
			{
				// Unlike the missing-action case, choice 0 also sets a warning when the call
				// throws.
				if (ErrorAction == 2)
					host.SetScriptState(ScriptStates.finished, " \""+ActionName+"\" Failed" + ex.ToString());
				else
					host.SetScriptState(ScriptStates.warning, " \""+ActionName+"\" Failed" + ex.ToString());
				return;
			}
			TimeSpan timeused = DateTime.Now.Subtract(timestart);
			if (Description == null)
				host.SetActionResponse(0,"OK",timeused);
			else
				host.SetActionResponse(0,Description.ToString(),timeused);

			//check output condion
			foreach (UPnPArgument arg in list)
			{
				// Output entries are the same objects passed to InvokeSync; their DataValue goes
				// to the output control of the same name, and false from SetExecValue marks a
				// failed check.
				if (arg.Direction.CompareTo("in") != 0)
				{
					foreach(Control ctl in argumentsPanel.Controls)
					{
						if (ctl.GetType() == typeof(CommandInvokeActionOutArg))
						{
							string argName = ((CommandInvokeActionOutArg)ctl).UPnPArgument.Name;
							if (argName == arg.Name)
							{
								if(!((CommandInvokeActionOutArg)ctl).SetExecValue(arg.DataValue))
								{
									if (ErrorAction == 1)
									{
										host.SetScriptState(ScriptStates.warning, "Received SOAP data failed condition checking");
									}
									if (ErrorAction == 2)
									{
										host.SetScriptState(ScriptStates.finished, "Received SOAP data failed condition checking");
									}
								}
							}
						}
					}
				}
			}
									
		}
	}
}
