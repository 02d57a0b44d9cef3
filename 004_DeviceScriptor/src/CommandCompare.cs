/*
 * Script command control holding a variable name, an operator and a value text. Execute assigns
 * to, adds to or subtracts from a host script variable, following the same rules as
 * CommandArithmeticOperation. The SET button edits the fields through
 * CommandArithmeticOperationForm, Serialize saves and restores them through a Hashtable, and
 * UpdateDisplay rewrites both labels after either path. The constructor's UpdateDisplay call
 * replaces the designer captions Compare: and Action: with the Not Set texts before the control is
 * shown. The host must be set before Execute or SET is used.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using Intel.DeviceScriptor;
using CT;

namespace DeviceScriptor
{
	public class CommandCompare : System.Windows.Forms.UserControl, CommandInterface
	{
		/// <summary>
		/// Target variable name; null means unset and makes Execute stop with an error.
		/// </summary>
		string Variable;
		string Operation   = "=";
		/// <summary>
		/// An integer literal, a double-quoted string, or another variable's name, told apart
		/// inside Execute.
		/// </summary>
		string Value;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.Panel mainPanel;
		private System.Windows.Forms.Label mainLabel;
		private System.Windows.Forms.Label OperationLabel;
		private System.Windows.Forms.Button SetButton;
		private System.ComponentModel.Container components = null;
		public ScriptHostInterface host = null;

		public CommandCompare()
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
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region CommandInterface Specific Members

		/// <summary>
		/// Returns the same name as the arithmetic command.
		/// </summary>
		public string CommandName { get { return "Operation"; } }
		public ScriptHostInterface Host { get { return host; } set { host = value; } }
		/// <summary>
		/// Setting applies only the keys the table contains; getting adds a Type entry with this
		/// class's full name.
		/// </summary>
		public Hashtable Serialize
		{
			set
			{
				if (value.ContainsKey("Variable")) Variable = (string)value["Variable"];
				if (value.ContainsKey("Operation")) Operation = (string)value["Operation"];
				if (value.ContainsKey("Value")) Value = (string)value["Value"];
				UpdateDisplay();
			}
			get
			{
				Hashtable h = new Hashtable();
				h["Type"] = typeof(CommandCompare).FullName;
				h["Variable"] = Variable;
				h["Operation"] = Operation;
				h["Value"] = Value;
				return (h);
			}
		}

		public void Execute()
		{
			int NewVal = 0;
			int FirstVal = 0;
			if (Variable == null){ host.SetScriptState(ScriptStates.ERROR,"Variable is not set"); return;}
			string Val1 = host.GetScriptVariable(Variable);
			string Val2 = null;
			Val2 = Value;
			if (Val1 == null){ host.SetScriptState(ScriptStates.ERROR,"Variable Specified does not exist");return; }
			// A value written in double quotes, such as "hi" with its quotes, becomes the string
			// hi. At least two characters are required, so a lone quote is not stripped.
			if(Val2.Length >= 2 && Val2[0] == '\"' && Val2[Val2.Length-1] == '\"') 
			{
				Val2 = Val2.Substring(1,Val2.Length-2);
				if (Operation == "=") // Means Assignment
				{
					host.SetScriptVariable(Variable,Val2);
					return;
				}
				else if(!ConverToInteger(Val1,out FirstVal))
				{
					// Reached for += or -= only when the current value is not an integer; an
					// integer variable here falls through to the mismatch error.
					try
					{
						Val1 = EvaluateOperation(Val1,Val2);
						host.SetScriptVariable(Variable,Val1);
					}
					catch(OperandMisMatchExceptions e) 
					{
						host.SetScriptState(ScriptStates.ERROR,e.Message);
					}
					return;
				}
			}
			else
			{
				// Text that is not an integer is taken as a variable name and replaced by that
				// variable's value.
				if (!ConverToInteger(Val2,out NewVal)) // if not an integer start looking for Variable Name 
				{
					Val2 = host.GetScriptVariable(Value);
					if (Val2 == null)
					{
						host.SetScriptState(ScriptStates.ERROR, "Non existing Variable Name specified in the Value field");
						return;
					}
				}
				if (Operation == "=")
				{
					host.SetScriptVariable(Variable,Val2);
					return;
				}
				else if (!ConverToInteger(Val1,out FirstVal) && !ConverToInteger(Val2,out NewVal))
				{
					try
					{
						Val1 = EvaluateOperation(Val1,Val2);
						host.SetScriptVariable(Variable,Val1);
					}
					catch(OperandMisMatchExceptions e)
					{
						host.SetScriptState(ScriptStates.ERROR,e.Message);
					}
					return;
				}

				else if (ConverToInteger(Val1,out FirstVal) && ConverToInteger(Val2,out NewVal))
				{
					// Example: with the variable holding 10, Value 4 and Operation -=, the text 6
					// is stored.
					FirstVal = EvaluateOperation(FirstVal,NewVal);
					host.SetScriptVariable(Variable, FirstVal.ToString());
					return;
				}
			}
			// Reached for mixed kinds, for example an integer variable with a non-integer value
			// under += or -=.
			host.SetScriptState(ScriptStates.ERROR, "Variable Mismatch");		
		}
		#endregion
		/// <summary>
		/// Catches FormatException and OverflowException, so non-numeric or out-of-range text yields
		/// false with Value set to 0.
		/// </summary>
		private bool ConverToInteger(string Variable, out int Value)
		{
			// Set first because the out parameter must be assigned before the catch blocks return.
			Value = 0;
			try
			{
				Value = int.Parse(Variable);
				return true;
			}
			catch (FormatException)
			{
				return false;
			}
			catch (OverflowException)
			{
				return false;
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainPanel = new System.Windows.Forms.Panel();
			this.SetButton = new System.Windows.Forms.Button();
			this.OperationLabel = new System.Windows.Forms.Label();
			this.mainLabel = new System.Windows.Forms.Label();
			this.mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainPanel
			// 
			this.mainPanel.BackColor = System.Drawing.Color.Transparent;
			this.mainPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.mainPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.SetButton,
																					this.OperationLabel,
																					this.mainLabel});
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(280, 36);
			this.mainPanel.TabIndex = 0;
			this.mainPanel.DoubleClick += new System.EventHandler(this.mainPanel_DoubleClick);
			// 
			// SetButton
			// 
			this.SetButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.SetButton.BackColor = System.Drawing.SystemColors.Control;
			this.SetButton.Location = new System.Drawing.Point(236, 1);
			this.SetButton.Name = "SetButton";
			this.SetButton.Size = new System.Drawing.Size(36, 30);
			this.SetButton.TabIndex = 3;
			this.SetButton.Text = "SET";
			this.SetButton.Click += new System.EventHandler(this.SetButton_Click);
			// 
			// OperationLabel
			// 
			this.OperationLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.OperationLabel.BackColor = System.Drawing.Color.Transparent;
			this.OperationLabel.Location = new System.Drawing.Point(8, 2);
			this.OperationLabel.Name = "OperationLabel";
			this.OperationLabel.Size = new System.Drawing.Size(224, 16);
			this.OperationLabel.TabIndex = 2;
			this.OperationLabel.Text = "Compare:";
			this.OperationLabel.Click += new System.EventHandler(this.mainPanel_DoubleClick);
			// 
			// mainLabel
			// 
			this.mainLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.mainLabel.BackColor = System.Drawing.Color.Transparent;
			this.mainLabel.Location = new System.Drawing.Point(8, 16);
			this.mainLabel.Name = "mainLabel";
			this.mainLabel.Size = new System.Drawing.Size(224, 16);
			this.mainLabel.TabIndex = 1;
			this.mainLabel.Text = "Action: ";
			this.mainLabel.Click += new System.EventHandler(this.mainPanel_DoubleClick);
			// 
			// CommandCompare
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.mainPanel});
			this.Name = "CommandCompare";
			this.Size = new System.Drawing.Size(280, 36);
			this.mainPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void mainPanel_DoubleClick(object sender, System.EventArgs e)
		{
			this.OnClick(e);
		}

		/// <summary>
		/// The fields go into the dialog before ShowDialog and come back only on OK; Cancel leaves
		/// them unchanged.
		/// </summary>
		private void SetButton_Click(object sender, System.EventArgs e)
		{
			CommandArithmeticOperationForm Form = new CommandArithmeticOperationForm(host);
			Form.Variable = Variable;
			Form.Operation = Operation;
			Form.Value = Value;
			
			if (Form.ShowDialog() == DialogResult.OK)
			{
				Variable = Form.Variable.Trim();
				// A name that is empty or only whitespace becomes null, which UpdateDisplay shows
				// as (Not Set).
				if (Variable.Length <= 0) Variable = null;
				Operation = Form.Operation.Trim();
				Value = Form.Value.Trim();
				UpdateDisplay();
			}
		}
		/// <summary>
		/// An Operation other than += or -= leaves VarValue as it is.
		/// </summary>
		private int EvaluateOperation(int VarValue, int Value)
		{
			switch(Operation)
			{
				case "+=":
				{
					VarValue += Value;
					break;
				}
				case "-=":
				{
					VarValue -= Value;
					break;
				}

			}
			return VarValue;
		}

		/// <summary>
		/// -= throws, and Execute catches it and sets an ERROR state carrying the message.
		/// </summary>
		private string EvaluateOperation(string var,string Value)
		{
			switch(Operation)
			{
				case "+=":
				{
					var += Value;
					break;
				}
				case "-=":
				{
					throw new OperandMisMatchExceptions("Can not do -= operation on strings");
				}

			}
			return var;
		}

		private void UpdateDisplay()
		{
			if (Variable == null || Variable.Length <= 0)
			{
				mainLabel.Text = "Variable: (Not Set)";
				OperationLabel.Text = "Operation: (Not Set)";
				return;
			}

			mainLabel.Text = "Variable: " + Variable; 
			OperationLabel.Text = "Operation: " + Operation;
			return;
		}
	}
}
