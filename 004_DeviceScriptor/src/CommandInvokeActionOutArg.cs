using Intel.UPNP;
using Intel.DeviceScriptor;

namespace DeviceScriptor
{
	/// <summary>
	/// Row of an out or return argument, laid out and filled as an in argument's row: its received
	/// value is checked against a value (InvokeAction 0; an empty value accepts any) or stored in a
	/// script variable (InvokeAction 1).
	/// </summary>
	public class CommandInvokeActionOutArg : CommandInvokeActionInArg
	{
		private ScriptHostInterface host = null;

		/// <summary>The value to check against, or the variable to store in, following InvokeAction.</summary>
		public new string InvokeValue
		{
			get {return InvokeAction == 1 ? InvokeVariable : base.InvokeValue;}
			set {base.InvokeValue = value; InvokeVariable = value;}
		}

		public CommandInvokeActionOutArg(Intel.UPNP.UPnPArgument argument, ScriptHostInterface host) : base(argument, host)
		{
			this.host = host;
			Name = "CommandInvokeActionOutArg";
		}

		/// <summary>The argument to invoke with; the invoke fills its DataValue.</summary>
		public new Intel.UPNP.UPnPArgument GetUPnPArgument()
		{
			UPnPArgument.DataValue = null;
			return UPnPArgument;
		}

		/// <summary>
		/// Takes the received value: false when it differs from the value to check against; stores it
		/// when a variable is named.
		/// </summary>
		public bool SetExecValue(object value)
		{
			string text = value == null ? "" : value.ToString();
			if (InvokeValue == null || InvokeValue.Length == 0)
				return true;
			if (InvokeAction == 1)
			{
				host.SetScriptVariable(InvokeValue, text);
				return true;
			}
			return text == InvokeValue;
		}
	}
}
