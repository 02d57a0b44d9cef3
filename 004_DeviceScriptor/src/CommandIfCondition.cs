using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Intel.DeviceScriptor;

namespace DeviceScriptor
{
	/// <summary>
	/// Script command that evaluates an IF condition on a script variable.
	/// </summary>
	public class CommandIfCondition : UserControl, CommandInterface
	{
		private System.Windows.Forms.Panel mainPanel;
		private System.Windows.Forms.Button setButton;
		private System.Windows.Forms.Label mainLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public  ScriptHostInterface host = null;

		public CommandIfCondition()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainPanel = new System.Windows.Forms.Panel();
			this.mainLabel = new System.Windows.Forms.Label();
			this.setButton = new System.Windows.Forms.Button();
			this.mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainPanel
			// 
			this.mainPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.mainPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.setButton,
																					this.mainLabel});
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(280, 24);
			this.mainPanel.TabIndex = 0;
			this.mainPanel.Click += new System.EventHandler(this.mainPanel_Click);
			// 
			// mainLabel
			// 
			this.mainLabel.Location = new System.Drawing.Point(8, 4);
			this.mainLabel.Name = "mainLabel";
			this.mainLabel.Size = new System.Drawing.Size(224, 16);
			this.mainLabel.TabIndex = 0;
			this.mainLabel.Text = "IF ()  : ";
			this.mainLabel.Click += new System.EventHandler(this.mainPanel_Click);
			// 
			// setButton
			// 
			this.setButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.setButton.BackColor = System.Drawing.SystemColors.Control;
			this.setButton.Location = new System.Drawing.Point(236, 1);
			this.setButton.Name = "setButton";
			this.setButton.Size = new System.Drawing.Size(36, 20);
			this.setButton.TabIndex = 4;
			this.setButton.Text = "SET";
			this.setButton.Click += new System.EventHandler(this.setButton_Click);
			// 
			// CommandIfCondition
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.mainPanel});
			this.Name = "CommandIfCondition";
			this.Size = new System.Drawing.Size(280, 24);
			this.mainPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void mainPanel_Click(object sender, System.EventArgs e)
		{
			// Clicks on the panel and the label are raised as clicks on this control, so a click
			// anywhere on the row reaches this control's own Click handlers.
			OnClick(e);
		}

		#region CommandInterface Members

		private string Variable; 
		private string Value;
		private string Operation = "==";
		private string ScriptState = "Continue";
		private string LogMessage;

		public string CommandName
		{
			get
			{
				return "IF";
			}
		}
		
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

		public Hashtable Serialize
		{
			get
			{
				Hashtable newData = new Hashtable();

				// Type holds the full class name next to the settings, so the saved table records
				// which command class it belongs to.
				newData["Type"]			    = typeof(CommandIfCondition).FullName;
				newData["Variable"]			= Variable;
				newData["Value"]			= Value;
				newData["Operation"]		= Operation;
				newData["ScriptState"]		= ScriptState;
				newData["LogMessage"]		= LogMessage;

				return newData;
			}
			set
			{
				// Keys missing from the table keep their current values, so a partial table keeps
				// the defaults "==" and "Continue".
				if(value.ContainsKey("Variable"))
					Variable = (string)value["Variable"];
				if(value.ContainsKey("Value"))
					Value = (string)value["Value"];
				if(value.ContainsKey("Operation"))
					Operation = (string)value["Operation"];
				if(value.ContainsKey("ScriptState"))
					ScriptState = (string)value["ScriptState"];
				if(value.ContainsKey("LogMessage"))
					LogMessage = (string)value["LogMessage"];
				UpdateDisplay();
				return;
			}
		}

		public void Execute()
		{
			ExecuteCondition();
		}

		#endregion

		/// <summary>
		/// EVALUATES THE CONDITION SPECIFIED AS "IF" CONDITION
		/// </summary>
		private void ExecuteCondition()
		{
			//VARIABLES
			int IntVariable = 0, IntValue = 0; 
			// Stays false unless a comparison succeeds; a false result leaves the script state
			// untouched.
			bool blnCondition = false;
			string strVariable = host.GetScriptVariable (Variable);
			string value = null;

			// An empty Value is rejected; to compare against an empty string the value is written
			// as "", which the quote stripping turns into "".
			if(Value!=null && Value.Length>0)
			{
				value = Value;


				if(strVariable==null)
				{
					host.SetScriptState(ScriptStates.Fail, "Invalid Variable Specified");
				}
				else
				{

					//String Literal
					if(value[0]=='"' && value[value.Length-1]=='"')
					{
						//remove extra quotes
						value = value.Substring(1, value.Length-2);

						// A variable that parses as an integer never matches a quoted literal, so
						// variable 5 against "5" gives false.
						if(ConverToInteger(strVariable ,out IntValue))
							blnCondition = false;
						else
							blnCondition = EvaluateCondition(strVariable, value);
					}

					//if the value is not escapted by quotes, its a numeric literal or a variable
					else
					{
						//if the value specified is a Variable, then check whether its numeric or string type
						//if numeric, Get its value in the numeric format
						//if string,  Get its value in the string format
						if(!ConverToInteger(value, out IntValue))
						{
							// An unquoted value that is not an integer is taken as a variable name
							// and replaced by that variable's content. For example, 5 stays a
							// literal, while count is looked up.
							value = host.GetScriptVariable(Value);
							if (value==null) 
							{
								host.SetScriptState(ScriptStates.Fail, "Non existing Variable Name specified in the Value field");
								return;
							}
						}
						
						//if the variable types are same 
						//if its integer, evaluate condition as integers
						if(ConverToInteger(strVariable, out IntVariable) && ConverToInteger(value, out IntValue))
						{
							// Integers compare numerically: 10 > 9 is true, while the strings "10"
							// and "9" compare the other way.
							try	
							{
								blnCondition = EvaluateCondition(IntVariable, IntValue);
							}
							catch(InvalidOperationExceptions e)
							{
								// Contains and Does not contain throw on integers, and that ends
								// up here as a failed step.
								host.SetScriptState(ScriptStates.Fail, e.Message);
								return;
							}
						}
						//if not integer, evaluate condition as string
						else if(!ConverToInteger(strVariable, out IntVariable) && !ConverToInteger(value, out IntValue))
						{
							// When one side is an integer and the other is not, neither branch
							// runs and the condition stays false.
							blnCondition = EvaluateCondition(strVariable, value);
						}
					}
				}

				//if the final value returned is true
				if(blnCondition==true)
				{
					// if to Continue
					SetScriptState();
				}
			}
			else
			{
				host.SetScriptState(ScriptStates.Fail, "No Value Specified, For empty string use \"\"");
			}
		}

		/// <summary>
		/// Sets the ScriptState and the Log Message
		/// </summary>
		private void SetScriptState()
		{
			ScriptStates scriptState = GetScriptState();

			// Continue only writes the message to the log, and only when one is set; the other
			// states always pass the message to the host, even when it is empty.
			if(scriptState == ScriptStates.Continue)
			{
				if(LogMessage != null && LogMessage.Length > 0)
					host.Log (LogLevels.None, LogMessage);
			}
			else
			{
				host.SetScriptState(scriptState, LogMessage);
			}
		}

		/// <summary>
		/// Returns the ScriptState selected for this command
		/// </summary>
		private Intel.DeviceScriptor.ScriptStates GetScriptState()
		{
			switch(ScriptState)
			{

				case "Continue":
				{
					return ScriptStates.Continue;
				}

				case "Skip":
				{
					return ScriptStates.Skip;
				}

				case "Warning-Continue":
				{
					return ScriptStates.Warn;
				}

				case "Fail-Stop":
				{
					return ScriptStates.Fail;
				}
			}

			// Null or unrecognised text falls back to Continue, so these case strings must match
			// the form's list exactly.
			return ScriptStates.Continue;

		}

		
		/// <summary>
		/// returns true if specified Variable is of integer type
		/// </summary>
		/// <param name="Variable"></param>
		/// <param name="Value"></param>
		/// <returns></returns>
		private bool ConverToInteger(string Variable, out int Value)
		{
			// The out value must be assigned before the parse so the false path returns 0. Only
			// FormatException and OverflowException are caught here.
			Value = 0;
			try
			{
				Value = Int32.Parse(Variable);
				return true;
			}
			catch(FormatException)
			{
				return false;
			}
			catch(OverflowException)
			{
				return false;
			}
		}

		/// <summary>
		/// Returns true if the var operation in Value
		/// </summary>
		/// <param name="var">variable1</param>
		/// <param name="Value">variable2</param>
		/// <returns></returns>
		private bool EvaluateCondition(int var, int Value)
		{
			switch(Operation)
			{
				case "==":
				{
					return (var==Value);
				}
				case "!=":
				{
					return !(var==Value);
				}
				case ">":
				{
					return (var>Value);
				}
				case "<":
				{
					return (var<Value);
				}
				case ">=":
				{
					return var>=Value;
				}
				case "<=":
				{
					return var<=Value;
				}
				case "Contains":
				{
					throw new InvalidOperationExceptions("\"Contains\" is not a valid operation on interger type");
				}
				case "Does not contain":
				{
					throw new InvalidOperationExceptions("\"Does not contain\" is not a valid operation on interger type");
				}
			}
			// An operation outside the list gives false.
			return false;
		}

		/// <summary>
		/// Returns true if the var operation in Value
		/// </summary>
		/// <param name="var">variable1</param>
		/// <param name="Value">variable2</param>
		/// <returns></returns>
		private bool EvaluateCondition(string var, string Value)
		{
			switch(Operation)
			{
				case "==":
				{
					return (var==Value);
				}
				case "!=":
				{
					return (var!=Value);
				}
				case ">":
				{
					// CompareTo and IndexOf(string) compare using the current culture, not ordinal
					// order.
					return (var.CompareTo(Value))>0;
				}
				case "<":
				{
					return (var.CompareTo(Value))<0;
				}
				case ">=":
				{
					return (var.CompareTo(Value))>=0;
				}
				case "<=":
				{
					return (var.CompareTo(Value))<=0;
				}
				case "Contains":
				{
					return var.IndexOf(Value) >= 0 ;
				}
				case "Does not contain":
				{
					return var.IndexOf(Value) < 0 ;
				}
			}
			return false;
		}

		/// <summary>
		/// UPDATES THE DISPLAY BASED ON THE PROPERTIES
		/// </summary>
		private void UpdateDisplay()
		{
			// The label shows only the resulting state, not the condition itself.
			if(Variable==null || Variable.Length == 0)
				mainLabel.Text = "IF (): (Not Set)";
			else
				mainLabel.Text = "IF (): " + ScriptState;

		}

		/// <summary>
		/// PROIVDES THE UI FOR "COMMANDIFCONDITION" COMMAND
		/// </summary>
		private void setButton_Click(object sender, System.EventArgs e)
		{
			CommandIfConditionForm form = new CommandIfConditionForm(host);

			// SEND THE PROPERTIES SET FOR THIS COMMAND IF EXIST TO THE FORM BEFORE MAKING FORM VISIBLE
			form.Variable = Variable;
			form.Value = Value;
			form.Operation = Operation;
			form.ScriptState = ScriptState;
			form.LogMessage = LogMessage;

			//RECEIVE THE PROPERTIES SET IN THE FORM
			if(form.ShowDialog()==DialogResult.OK)
			{
				// Trimming keeps the stored strings equal to the switch cases and the stored names
				// equal to the variable names looked up.
				Variable = form.Variable.Trim();
				Value = form.Value.Trim();
				Operation = form.Operation.Trim();
				ScriptState = form.ScriptState.Trim();
				LogMessage = form.LogMessage.Trim();
				UpdateDisplay();
			}
		}
	}
}
