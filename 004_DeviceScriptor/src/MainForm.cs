/*
 * Hosts, edits and runs a script of UPnP test commands. Each Add button makes a command row
 * through AddCommand, which gives the row this form as its host; RunScript then executes the rows
 * in order while the commands report back through SetScriptState, the variable methods and
 * SetActionResponse. commandState holds the worst state reported during the current command, and
 * the variables grid together with readOnlyVariables holds the script variables. LoadDevice fills
 * the four service slots that action commands use; SaveScript and OpenScript store and restore the
 * device URL, the writable variables and each command's Serialize table.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Intel.UPNP;
using Intel.DeviceScriptor;
using Intel.DotNetScriptEngine;

namespace DeviceScriptor
{
	/// <summary>
	/// Main window: the script's commands as rows run in order, one button a command type, the
	/// script variables, the device whose services the commands invoke, and the log.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form, ScriptHostInterface, DotNetScriptHostInterface
	{
		/// <summary>Command types offered, in button order.</summary>
		private static readonly Type[] CommandTypes = {
			typeof(CommandArithmeticOperation), typeof(CommandCompare), typeof(CommandIfCondition),
			typeof(CommandInvokeAction), typeof(CommandJScript), typeof(CommandVBScript) };

		/// <summary>Argument direction images: in, out, return.</summary>
		public System.Windows.Forms.ImageList actionImageList;
		/// <summary>One image a service slot.</summary>
		public System.Windows.Forms.ImageList serviceImageList32;

		private System.ComponentModel.Container components;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.Panel devicePanel;
		private System.Windows.Forms.TextBox deviceUrlTextBox;
		private System.Windows.Forms.Button loadDeviceButton;
		private System.Windows.Forms.Panel commandButtonPanel;
		private System.Windows.Forms.Panel scriptPanel;
		private System.Windows.Forms.DataGridView variablesGrid;
		private System.Windows.Forms.TextBox logTextBox;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;

		/// <summary>
		/// CommandInterface objects in script order; each is also the Control shown in scriptPanel,
		/// which is why OpenScript and removeMenuItem_Click treat the entries as Controls.
		/// </summary>
		private ArrayList commands = new ArrayList();
		private Control selectedCommand;
		/// <summary>
		/// LoadDevice replaces this array rather than clearing it, so a failed load leaves all four
		/// slots null.
		/// </summary>
		private UPnPService[] scriptServices = new UPnPService[4];
		/// <summary>Variables the host sets and scripts only read.</summary>
		private Hashtable readOnlyVariables = new Hashtable();
		/// <summary>
		/// Worst state reported during the current command; RunScript resets it to Continue before
		/// each command.
		/// </summary>
		private ScriptStates commandState;

		public MainForm()
		{
			InitializeComponent();
			foreach (Type type in CommandTypes)
			{
				// A throwaway instance is made only to read CommandName for the button text, and
				// it is disposed at the end of the loop.
				Control sample = (Control)Activator.CreateInstance(type);
				Button button = new Button();
				button.Text = ((CommandInterface)sample).CommandName;
				button.Tag = type;
				button.Dock = DockStyle.Top;
				button.Click += new EventHandler(commandButton_Click);
				commandButtonPanel.Controls.Add(button);
				// With Dock Top, the control at child index 0 is docked last, so each new button
				// lands below the earlier ones and the buttons follow CommandTypes order from top
				// to bottom.
				commandButtonPanel.Controls.SetChildIndex(button, 0);
				sample.Dispose();
			}
			// These names always resolve through readOnlyVariables and are refused by
			// SetScriptVariable; SetActionResponse overwrites them after each action.
			readOnlyVariables["ResponseCode"] = "";
			readOnlyVariables["ResponseDescription"] = "";
			readOnlyVariables["ResponseTime"] = "";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// scriptPanel is added first so it gets index 0 and is docked last, filling whatever space
		/// the other docked controls leave.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.actionImageList = new System.Windows.Forms.ImageList(this.components);
			this.serviceImageList32 = new System.Windows.Forms.ImageList(this.components);
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.devicePanel = new System.Windows.Forms.Panel();
			this.deviceUrlTextBox = new System.Windows.Forms.TextBox();
			this.loadDeviceButton = new System.Windows.Forms.Button();
			this.commandButtonPanel = new System.Windows.Forms.Panel();
			this.scriptPanel = new System.Windows.Forms.Panel();
			this.variablesGrid = new System.Windows.Forms.DataGridView();
			this.logTextBox = new System.Windows.Forms.TextBox();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			// image lists: blank placeholder images
			this.actionImageList.ImageSize = new System.Drawing.Size(16, 16);
			for (int i = 0; i < 3; i++)
				this.actionImageList.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.serviceImageList32.ImageSize = new System.Drawing.Size(32, 32);
			for (int i = 0; i < 4; i++)
				this.serviceImageList32.Images.Add(new System.Drawing.Bitmap(32, 32));
			// menus
			MenuItem file = this.mainMenu.MenuItems.Add("&File");
			file.MenuItems.Add("&Open...", new EventHandler(this.openMenuItem_Click));
			file.MenuItems.Add("&Save...", new EventHandler(this.saveMenuItem_Click));
			file.MenuItems.Add("-");
			file.MenuItems.Add("E&xit", new EventHandler(this.exitMenuItem_Click));
			MenuItem script = this.mainMenu.MenuItems.Add("&Script");
			script.MenuItems.Add(new MenuItem("&Run", new EventHandler(this.runMenuItem_Click), Shortcut.F5));
			script.MenuItems.Add("Remove &Command", new EventHandler(this.removeMenuItem_Click));
			MenuItem help = this.mainMenu.MenuItems.Add("&Help");
			help.MenuItems.Add("&About...", new EventHandler(this.aboutMenuItem_Click));
			// devicePanel: the device description URL whose services fill the four slots
			this.devicePanel.Size = new System.Drawing.Size(800, 34);
			Label urlLabel = new Label();
			urlLabel.Text = "Device description URL";
			urlLabel.SetBounds(8, 10, 140, 16);
			this.deviceUrlTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.deviceUrlTextBox.SetBounds(152, 7, 520, 20);
			this.loadDeviceButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.loadDeviceButton.SetBounds(680, 5, 100, 24);
			this.loadDeviceButton.Text = "Load device";
			this.loadDeviceButton.Click += new EventHandler(this.loadDeviceButton_Click);
			this.devicePanel.Controls.AddRange(new Control[] { urlLabel, this.deviceUrlTextBox, this.loadDeviceButton });
			this.devicePanel.Dock = DockStyle.Top;
			// commandButtonPanel: one Add button a command type
			this.commandButtonPanel.Dock = DockStyle.Left;
			this.commandButtonPanel.Width = 110;
			// scriptPanel: the command rows
			this.scriptPanel.AutoScroll = true;
			this.scriptPanel.BackColor = SystemColors.ControlDark;
			this.scriptPanel.Dock = DockStyle.Fill;
			// variablesGrid: name and value of each script variable
			this.variablesGrid.Columns.Add("Name", "Variable");
			this.variablesGrid.Columns.Add("Value", "Value");
			this.variablesGrid.Dock = DockStyle.Right;
			this.variablesGrid.Width = 240;
			this.variablesGrid.RowHeadersVisible = false;
			// logTextBox
			this.logTextBox.Dock = DockStyle.Bottom;
			this.logTextBox.Height = 140;
			this.logTextBox.Multiline = true;
			this.logTextBox.ReadOnly = true;
			this.logTextBox.ScrollBars = ScrollBars.Vertical;
			// file dialogs
			this.openFileDialog.Filter = "Device Scriptor script (*.dss)|*.dss|All files (*.*)|*.*";
			this.saveFileDialog.Filter = this.openFileDialog.Filter;
			this.saveFileDialog.DefaultExt = "dss";
			// MainForm
			this.ClientSize = new System.Drawing.Size(800, 560);
			this.Controls.AddRange(new Control[] { this.scriptPanel, this.variablesGrid, this.commandButtonPanel, this.devicePanel, this.logTextBox, this.statusBar });
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.Text = "Device Scriptor";
		}

		#region ScriptHostInterface

		public UPnPService[] ScriptServices { get { return scriptServices; } }

		public void SetScriptState(ScriptStates state, string message)
		{
			// Fail and any other halting state are logged as errors; every other state, Continue
			// included, is logged as a warning.
			Log(Severity(state) >= Severity(ScriptStates.Fail) ? LogLevels.Error : LogLevels.Warning, state + ": " + message);
			// Only a more severe state replaces the stored one: Warn followed by Skip keeps Warn,
			// because 2 > 1.
			if (Severity(state) > Severity(commandState))
				commandState = state;
		}

		public string GetScriptVariable(string name)
		{
			if (name == null) return null;
			DataGridViewRow row = VariableRow(name);
			// The grid is searched before the read-only table; a grid cell holding null reads back
			// as an empty string, and a name found in neither place gives null.
			if (row != null) return Convert.ToString(row.Cells[1].Value);
			return (string)readOnlyVariables[name];
		}

		/// <summary>Sets a variable, adding it when there is none of that name.</summary>
		public void SetScriptVariable(string name, string value)
		{
			// Hashtable.ContainsKey throws on a null name, so callers must pass a name.
			if (readOnlyVariables.ContainsKey(name))
				throw new ScriptExceptions("Variable \"" + name + "\" is read-only");
			DataGridViewRow row = VariableRow(name);
			if (row == null)
				variablesGrid.Rows.Add(name, value);
			else
				row.Cells[1].Value = value;
		}

		public string[] GetVariableList()
		{
			// Writable names come first, followed by the read-only keys in whatever order the
			// Hashtable gives them.
			ArrayList list = new ArrayList(GetWritableVariableList());
			list.AddRange(readOnlyVariables.Keys);
			return (string[])list.ToArray(typeof(string));
		}

		public string[] GetWritableVariableList()
		{
			ArrayList list = new ArrayList();
			foreach (DataGridViewRow row in variablesGrid.Rows)
				if (!row.IsNewRow && row.Cells[0].Value != null)
					list.Add(row.Cells[0].Value.ToString());
			return (string[])list.ToArray(typeof(string));
		}

		public string GetHostLaunchPath()
		{
			return Application.StartupPath;
		}

		public DotNetScriptHostInterface GetDotNetScriptHostInterface()
		{
			return this;
		}

		public void Log(LogLevels level, string message)
		{
			logTextBox.AppendText((level == LogLevels.None ? "" : level + ": ") + message + Environment.NewLine);
		}

		public void SetActionResponse(int code, string description, TimeSpan time)
		{
			readOnlyVariables["ResponseCode"] = code.ToString();
			readOnlyVariables["ResponseDescription"] = description;
			readOnlyVariables["ResponseTime"] = ((int)time.TotalMilliseconds).ToString();
			Log(LogLevels.None, "Response " + code + " \"" + description + "\" in " + (int)time.TotalMilliseconds + " ms");
		}

		#endregion

		#region DotNetScriptHostInterface (what scripts see)

		void DotNetScriptHostInterface.Log(string message) { Log(LogLevels.None, message); }
		string DotNetScriptHostInterface.GetVariable(string name) { return GetScriptVariable(name); }
		void DotNetScriptHostInterface.SetVariable(string name, string value) { SetScriptVariable(name, value); }

		#endregion

		private DataGridViewRow VariableRow(string name)
		{
			// Linear search in which the first row with a matching name wins, so if the grid holds
			// two rows of the same name, reads and writes only reach the upper one.
			foreach (DataGridViewRow row in variablesGrid.Rows)
				if (!row.IsNewRow && name == Convert.ToString(row.Cells[0].Value))
					return row;
			return null;
		}

		/// <summary>Continue, then Skip, then the warnings, then the states that halt.</summary>
		private static int Severity(ScriptStates state)
		{
			switch (state)
			{
				case ScriptStates.Continue: return 0;
				case ScriptStates.Skip: return 1;
				case ScriptStates.Warn:
				case ScriptStates.warning: return 2;
				// Fail, Failed and any other value not listed above rank 3, the level at which
				// RunScript stops.
				default: return 3;
			}
		}

		/// <summary>Adds a row of the given command type at the end of the script.</summary>
		public CommandInterface AddCommand(Type type)
		{
			Control row = (Control)Activator.CreateInstance(type);
			CommandInterface command = (CommandInterface)row;
			command.Host = this;
			row.Dock = DockStyle.Top;
			row.Click += new EventHandler(commandRow_Click);
			scriptPanel.Controls.Add(row);
			// For the same docking reason as the command buttons, the new row appears below the
			// existing ones, which matches its place at the end of commands.
			scriptPanel.Controls.SetChildIndex(row, 0);
			commands.Add(command);
			return command;
		}

		/// <summary>
		/// Runs the commands in order and returns the script result: "Passed", "Warning" or "Failed".
		/// Skip passes over the next command; a halting state or an exception ends the run.
		/// </summary>
		public string RunScript()
		{
			string result = "Passed";
			bool skipNext = false;
			Log(LogLevels.None, "Script started");
			// The state of a skipped command is never examined, and a Skip reported by the last
			// command has no effect.
			foreach (CommandInterface command in commands)
			{
				if (skipNext)
				{
					skipNext = false;
					Log(LogLevels.None, "Skipped: " + command.CommandName);
					continue;
				}
				commandState = ScriptStates.Continue;
				try
				{
					command.Execute();
				}
				catch (Exception e)
				{
					// An exception counts as Failed, so it ends the run exactly as a reported
					// failure does.
					SetScriptState(ScriptStates.Failed, command.CommandName + ": " + e.Message);
				}
				if (commandState == ScriptStates.Skip)
					skipNext = true;
				else if (Severity(commandState) == Severity(ScriptStates.Warn))
					result = "Warning";
				else if (Severity(commandState) == Severity(ScriptStates.Fail))
				{
					result = "Failed";
					break;
				}
			}
			Log(LogLevels.None, "Script " + result);
			statusBar.Text = "Script " + result;
			return result;
		}

		/// <summary>Fills the four service slots with the services of the device and its embedded devices.</summary>
		public void LoadDevice(string url)
		{
			scriptServices = new UPnPService[4];
			ArrayList services = new ArrayList();
			// Services are collected depth first: the root device's own services, then each
			// embedded device's in turn. With two root services and three in the first embedded
			// device, slots 1–2 take the root's and slots 3–4 take the first two of the embedded
			// one; the rest are dropped.
			AddServices(UPnPDevice.FromDescriptionURL(url), services);
			for (int i = 0; i < scriptServices.Length && i < services.Count; i++)
			{
				scriptServices[i] = (UPnPService)services[i];
				Log(LogLevels.None, "Service " + (i + 1) + ": " + scriptServices[i].ServiceURN);
			}
			// The text box is updated only after a successful load.
			deviceUrlTextBox.Text = url;
		}

		private static void AddServices(UPnPDevice device, ArrayList services)
		{
			services.AddRange(device.Services);
			foreach (UPnPDevice embedded in device.EmbeddedDevices)
				AddServices(embedded, services);
		}

		/// <summary>
		/// Writes the script: the device URL, the variables and each command's Serialize table, with
		/// the binary formatter (the tables hold the commands' own serializable structs).
		/// </summary>
		public void SaveScript(string fileName)
		{
			Hashtable script = new Hashtable();
			script["DeviceURL"] = deviceUrlTextBox.Text;
			ArrayList variables = new ArrayList();
			// Only writable variables are saved; the Response values are not.
			foreach (string name in GetWritableVariableList())
				variables.Add(new string[] { name, GetScriptVariable(name) });
			script["Variables"] = variables;
			ArrayList tables = new ArrayList();
			foreach (CommandInterface command in commands)
				tables.Add(command.Serialize);
			script["Commands"] = tables;
			using (FileStream stream = File.Create(fileName))
				new BinaryFormatter().Serialize(stream, script);
		}

		/// <summary>Replaces the script with the one in the file; each command is made from its Type.</summary>
		public void OpenScript(string fileName)
		{
			Hashtable script;
			using (FileStream stream = File.OpenRead(fileName))
				script = (Hashtable)new BinaryFormatter().Deserialize(stream);
			foreach (Control row in commands)
				row.Dispose();
			commands.Clear();
			selectedCommand = null;
			variablesGrid.Rows.Clear();
			// Variables are restored before the device and the commands are loaded. A device that
			// fails to load is logged and does not stop the script from opening.
			foreach (string[] variable in (ArrayList)script["Variables"])
				variablesGrid.Rows.Add(variable[0], variable[1]);
			string url = (string)script["DeviceURL"];
			if (url != null && url.Length > 0)
			{
				try { LoadDevice(url); }
				catch (Exception e) { Log(LogLevels.Error, "Device " + url + ": " + e.Message); }
			}
			foreach (Hashtable table in (ArrayList)script["Commands"])
				AddCommand(typeof(MainForm).Assembly.GetType((string)table["Type"], true)).Serialize = table;
			Text = "Device Scriptor - " + Path.GetFileName(fileName);
		}

		private void commandButton_Click(object sender, EventArgs e)
		{
			AddCommand((Type)((Button)sender).Tag);
		}

		private void commandRow_Click(object sender, EventArgs e)
		{
			if (selectedCommand != null)
				selectedCommand.BackColor = SystemColors.Control;
			selectedCommand = (Control)sender;
			selectedCommand.BackColor = SystemColors.Highlight;
		}

		private void removeMenuItem_Click(object sender, EventArgs e)
		{
			if (selectedCommand == null) return;
			commands.Remove(selectedCommand);
			// Dispose removes the row from scriptPanel, and clearing the field keeps
			// commandRow_Click from recoloring a disposed control.
			selectedCommand.Dispose();
			selectedCommand = null;
		}

		private void runMenuItem_Click(object sender, EventArgs e)
		{
			RunScript();
		}

		private void loadDeviceButton_Click(object sender, EventArgs e)
		{
			try
			{
				LoadDevice(deviceUrlTextBox.Text.Trim());
			}
			catch (Exception ex)
			{
				Log(LogLevels.Error, "Device " + deviceUrlTextBox.Text + ": " + ex.Message);
			}
		}

		private void openMenuItem_Click(object sender, EventArgs e)
		{
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				OpenScript(openFileDialog.FileName);
		}

		private void saveMenuItem_Click(object sender, EventArgs e)
		{
			if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
				SaveScript(saveFileDialog.FileName);
		}

		private void exitMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void aboutMenuItem_Click(object sender, EventArgs e)
		{
			new AboutForm().ShowDialog(this);
		}
	}
}
