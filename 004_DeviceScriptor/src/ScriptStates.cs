using System;

namespace Intel.DeviceScriptor
{
	/// <summary>
	/// Outcome a command reports to the host. Continue goes on; Skip passes over the next command;
	/// Warn and warning go on with the script result set to warning; Fail, ERROR, Failed and
	/// finished halt the script with the result set to fail.
	/// </summary>
	public enum ScriptStates
	{
		Continue,
		Skip,
		Warn,
		Fail,
		ERROR,
		Failed,
		warning,
		finished
	}

	public enum LogLevels
	{
		None,
		Warning,
		Error
	}

	/// <summary>Thrown by the host when a script asks for something it cannot do.</summary>
	public class ScriptExceptions : Exception
	{
		public ScriptExceptions(string message) : base(message) { }
	}
}
