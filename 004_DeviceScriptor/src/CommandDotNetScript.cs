/*
 * Wraps one .NET script (VBScript or JScript, fixed by the subclass's constructor argument) as a
 * command control that shows its name, lets the user edit it in a dialog and compiles and runs it
 * through the script engine. The script's code, name, description, assembly references and
 * optional DH test file are shared by Serialize, SetButton_Click and Execute. Either Serialize or
 * an accepted dialog can load the DH file into a test case, whose script environment Execute then
 * hands to the engine. Host must be set before Execute or the SET button is used, since both pass
 * it on.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Intel.UPNP;

using Intel.DotNetScriptEngine;
using Intel.DeviceScriptor;

namespace DeviceScriptor
{
    public abstract class CommandDotNetScript : System.Windows.Forms.UserControl, CommandInterface
    {
        private System.Windows.Forms.Panel MainPanel;
        private System.Windows.Forms.Label mainLabel;
        private System.Windows.Forms.Button SetButton;

        /// <summary>
        /// Built from DHScriptFile; when non-null, Execute passes its script environment to the
        /// engine and gives it the host.
        /// </summary>
        private ComplianceTest.DHTestCase DHtest = null;
        private string DHScriptFile = null;
        /// <summary>
        /// Starts with four default assemblies; Serialize returns this same list object, and its
        /// setter or the dialog replaces it whole.
        /// </summary>
        private System.Collections.ArrayList References = new ArrayList();
        private ScriptEngineType ScriptType = ScriptEngineType.Unknown;
        private string ScriptName = "Script1";
        private string Description = null;
        /// <summary>
        /// Kept as is for any type other than VBScript or JScript; those get a starter template in
        /// the constructor.
        /// </summary>
        private string ScriptCode = "//Add Code Here";
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public abstract string CommandName
        {
            get;
		}
        public ScriptHostInterface host = null;

        /// <summary>
        /// InitializeComponent must run first because UpdateDisplay writes into mainLabel.
        /// </summary>
        public CommandDotNetScript(ScriptEngineType type)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            ScriptType = type;
            if (ScriptType == ScriptEngineType.VBScript)
                ScriptCode = "'Assembly exported by Scriptor\r\nImports Intel.DotNetScriptEngine\r\nModule Script\r\n    Sub Main()\r\n\r\n        ' Add Code Here.\r\n\r\n    End Sub\r\nEnd Module";
            if (ScriptType == ScriptEngineType.JScript)
                ScriptCode = "import System;\r\nimport System.Windows.Forms;\r\nimport System.Collections; \r\n//Assembly exported by Scriptor\r\nimport Intel.DotNetScriptEngine;\r\n//  Add Code Here ";

            References.Add("System.dll");
            References.Add("System.Windows.Forms.dll");
            References.Add("System.Xml.dll");
            References.Add("mscorlib.dll");

            // For ScriptEngineType.Unknown this does nothing, so the label keeps its designer text
            // "JScript:".
            UpdateDisplay();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainPanel = new System.Windows.Forms.Panel();
            this.mainLabel = new System.Windows.Forms.Label();
            this.SetButton = new System.Windows.Forms.Button();
            this.MainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainPanel
            // 
            this.MainPanel.BackColor = System.Drawing.Color.Transparent;
            this.MainPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MainPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.SetButton,
                                                                                    this.mainLabel});
            this.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(280, 24);
            this.MainPanel.TabIndex = 0;
            this.MainPanel.Click += new System.EventHandler(this.MainPanel_Click);
            // 
            // mainLabel
            // 
            this.mainLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.mainLabel.BackColor = System.Drawing.Color.Transparent;
            this.mainLabel.Location = new System.Drawing.Point(8, 4);
            this.mainLabel.Name = "mainLabel";
            this.mainLabel.Size = new System.Drawing.Size(224, 16);
            this.mainLabel.TabIndex = 1;
            this.mainLabel.Text = "JScript:";
            this.mainLabel.Click += new System.EventHandler(this.MainPanel_Click);
            // 
            // SetButton
            // 
            this.SetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SetButton.BackColor = System.Drawing.SystemColors.Control;
            this.SetButton.Location = new System.Drawing.Point(236, 1);
            this.SetButton.Name = "SetButton";
            this.SetButton.Size = new System.Drawing.Size(36, 20);
            this.SetButton.TabIndex = 4;
            this.SetButton.Text = "SET";
            this.SetButton.Click += new System.EventHandler(this.SetButton_Click);
            // 
            // CommandJScript
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.MainPanel});
            this.Name = "CommandJScript";
            this.Size = new System.Drawing.Size(280, 24);
            this.MainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region CommandInterface Members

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

        /// <summary>
        /// The getter returns five keys; the setter only overwrites keys that are present, so a
        /// partial table keeps the current values for the rest.
        /// </summary>
        public virtual System.Collections.Hashtable Serialize
        {
            get
            {
                Hashtable framework = new Hashtable();
                framework["ScriptName"] = ScriptName;
                framework["Description"] = Description;
                framework["DHScriptFile"] = DHScriptFile;
                framework["ScriptCode"] = ScriptCode;
                framework["References"] = References;
                return framework;
            }
            set
            {
                if (value.ContainsKey("ScriptName"))
                    ScriptName = (string)value["ScriptName"];
                if (value.ContainsKey("Description"))
                    Description = (string)value["Description"];
                if (value.ContainsKey("DHScriptFile"))
                    DHScriptFile = (string)value["DHScriptFile"];
                if (value.ContainsKey("ScriptCode"))
                    ScriptCode = (string)value["ScriptCode"];
                if (value.ContainsKey("References"))
                    References = (ArrayList)value["References"];

                // Unlike the dialog path, a null file here leaves any earlier DHtest in place.
                if (DHScriptFile != null)
                {
                    ComplianceTest.DHTestCaseReader r = new ComplianceTest.DHTestCaseReader();
                    DHtest = r.LoadXml(DHScriptFile);
                }

                UpdateDisplay();
            }
        }
        public void Execute()
        {
            // Null or empty code returns before the working directory is touched.
            if (ScriptCode == null || ScriptCode.Length <= 0)
                return;
            string olddir = Directory.GetCurrentDirectory();
            // Relative paths used while compiling and running resolve against the host's launch
            // directory; the old one is restored after the try.
            Directory.SetCurrentDirectory(host.GetHostLaunchPath());

            try
            {
                DotNetScriptEngine Engine;
                if (DHtest != null)
                {
                    Engine = new DotNetScriptEngine(ScriptType, ScriptCode, host.GetDotNetScriptHostInterface(),
                                                DHtest.getIScriptEnv(), References);
                    // Set only after the engine has been built with this test case's environment.
                    DHtest.Host = host;
                }
                else
                {
                    Engine = new DotNetScriptEngine(ScriptType, ScriptCode, host.GetDotNetScriptHostInterface(),
                                                                                            null, References);
                }
                // Run is called only after a successful compile; a compile failure is reported to
                // the host as a Failed state instead of thrown.
                if (Engine.Compile())
                    Engine.Run();
                else
                    host.SetScriptState(ScriptStates.Failed, "Failed to Compile the Script");
                
            }
            catch (ScriptExceptions e)
            {
                // Script errors become a Failed state carrying the engine's message.
                host.SetScriptState(ScriptStates.Failed, e.Message);
            }
            catch ( ScriptAbortCalledException )
            {
                // simply ignore thrown from the script when abort is called.
            }
            catch (Exception e)
            {
                // Any other exception is also turned into a Failed state, so Execute does not
                // throw for errors raised inside the try.
                host.SetScriptState(ScriptStates.Failed, e.Message);
            }
            // Every catch above falls through to here, so the saved directory is put back after a
            // failure as well as after success.
            Directory.SetCurrentDirectory(olddir);

        }
        #endregion

        private void UpdateDisplay()
        {
            // For example, VBScript with the default name shows "VBScript: Script1".
            if (ScriptType != ScriptEngineType.Unknown)
                mainLabel.Text = ScriptType.ToString() + ": " + ScriptName;
        }

        private void SetButton_Click(object sender, System.EventArgs e)
        {
            // The dialog is seeded with the current state; nothing is copied back unless the user
            // confirms with OK.
            CommandDotNetScriptForm frm = new CommandDotNetScriptForm(ScriptType, host);
            frm.Code = ScriptCode;
            frm.ScriptName = ScriptName;
            frm.Description = Description;
            frm.AssemblyReferences = References;
            frm.DHScript = DHScriptFile;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                ScriptCode = frm.Code;
                ScriptName = frm.ScriptName;
                Description = frm.Description;
                References = frm.AssemblyReferences;
                DHScriptFile = frm.DHScript;

                // A cleared DH file also clears DHtest, so the next Execute passes no script
                // environment.
                if (DHScriptFile != null)
                {
                    ComplianceTest.DHTestCaseReader r = new ComplianceTest.DHTestCaseReader();
                    DHtest = r.LoadXml(DHScriptFile);
                }
                else
                    DHtest = null;

                UpdateDisplay();
            }
        }

        private void MainPanel_Click(object sender, System.EventArgs e)
        {
            // Clicks on the panel and the label are re-raised as this control's own Click event,
            // so a container sees one event for the whole control.
            this.OnClick(e);
        }
    }
}
