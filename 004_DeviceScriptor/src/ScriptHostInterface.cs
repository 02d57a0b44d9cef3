using System;
using Intel.DeviceScriptor;

namespace DeviceScriptor
{
	/// <summary>
	/// What the program that runs a script gives its commands: script variables, the script state,
	/// the log, the device's services and the response of the last action.
	/// </summary>
	public interface ScriptHostInterface
	{
		/// <summary>Reports the outcome of the running command; see ScriptStates.</summary>
		void SetScriptState(ScriptStates state, string message);
		/// <summary>Value of a variable, or null when there is no variable of that name.</summary>
		string GetScriptVariable(string name);
		void SetScriptVariable(string name, string value);
		string[] GetVariableList();
		string[] GetWritableVariableList();
		string GetHostLaunchPath();
		Intel.DotNetScriptEngine.DotNetScriptHostInterface GetDotNetScriptHostInterface();
		void Log(LogLevels level, string message);
		/// <summary>Four service slots; an empty slot is null.</summary>
		Intel.UPNP.UPnPService[] ScriptServices { get; }
		void SetActionResponse(int code, string description, TimeSpan time);
	}

	/// <summary>A script command: a row of the script that the host creates from its Type and runs.</summary>
	public interface CommandInterface
	{
		string CommandName { get; }
		ScriptHostInterface Host { get; set; }
		/// <summary>The command's settings; "Type" holds the full name of the command's class.</summary>
		System.Collections.Hashtable Serialize { get; set; }
		void Execute();
	}
}
