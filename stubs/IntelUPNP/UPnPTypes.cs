// Replacement for the UPnP stack library's action, argument and state variable classes and its
// invoke exception (Intel.UPNP), which are not in the repository; they are read from a service description.
using System;
using System.Collections;
using System.Xml;

namespace Intel.UPNP
{
	public class UPnPAction
	{
		public string Name;
		internal readonly UPnPService ParentService;
		private readonly UPnPArgument[] arguments;

		internal UPnPAction(UPnPService parent, XmlNode node)
		{
			ParentService = parent;
			Name = UPnPDevice.Text(node, "name");
			ArrayList list = new ArrayList();
			foreach (XmlNode a in UPnPDevice.Children(UPnPDevice.Child(node, "argumentList"), "argument"))
			{
				UPnPArgument arg = new UPnPArgument(UPnPDevice.Text(a, "name"), null);
				arg.Direction = UPnPDevice.Text(a, "direction");
				arg.IsReturnValue = UPnPDevice.Child(a, "retval") != null;
				arg.StateVarName = UPnPDevice.Text(a, "relatedStateVariable");
				arg.ParentAction = this;
				list.Add(arg);
			}
			arguments = (UPnPArgument[])list.ToArray(typeof(UPnPArgument));
		}

		public UPnPArgument[] Arguments { get { return arguments; } }

		public override string ToString() { return Name; }
	}

	public class UPnPArgument
	{
		public string Name;
		/// <summary>"in" or "out"; set on the arguments of a described action.</summary>
		public string Direction;
		public bool IsReturnValue;
		public object DataValue;
		internal string StateVarName;
		internal UPnPAction ParentAction;

		public UPnPArgument(string name, object val)
		{
			Name = name;
			DataValue = val;
		}

		public UPnPStateVariable RelatedStateVar
		{
			get { return ParentAction == null ? null : ParentAction.ParentService.GetStateVariableObject(StateVarName); }
		}
	}

	public class UPnPStateVariable
	{
		private readonly string name, valueType;
		private readonly string[] allowed;
		public readonly bool SendEvent;
		/// <summary>The default value at first, then the last value an event brought.</summary>
		public object Value;

		internal UPnPStateVariable(XmlNode node)
		{
			XmlAttribute events = node.Attributes["sendEvents"];
			SendEvent = events == null || events.Value == "yes";
			name = UPnPDevice.Text(node, "name");
			valueType = UPnPDevice.Text(node, "dataType");
			ArrayList list = new ArrayList();
			foreach (XmlNode v in UPnPDevice.Children(UPnPDevice.Child(node, "allowedValueList"), "allowedValue"))
				list.Add(v.InnerText.Trim());
			if (list.Count > 0) allowed = (string[])list.ToArray(typeof(string));
			Value = UPnPService.CreateObjectInstance(GetNetType(), UPnPDevice.Text(node, "defaultValue"));
		}

		public string Name { get { return name; } }
		/// <summary>The UPnP data type, e.g. "ui4" or "string".</summary>
		public string ValueType { get { return valueType; } }
		/// <summary>The allowed value list, or null when the variable has none.</summary>
		public string[] AllowedStringValues { get { return allowed; } }

		public Type GetNetType() { return ConvertFromUPnPType(valueType); }

		public static Type ConvertFromUPnPType(string TheType)
		{
			switch (TheType)
			{
				case "ui1": return typeof(byte);
				case "ui2": return typeof(ushort);
				case "ui4": return typeof(uint);
				case "i1": return typeof(sbyte);
				case "i2": return typeof(short);
				case "i4": case "int": return typeof(int);
				case "r4": return typeof(float);
				case "r8": case "number": case "float": case "fixed.14.4": return typeof(double);
				case "char": return typeof(char);
				case "boolean": return typeof(bool);
				case "bin.base64": return typeof(byte[]);
				case "uri": return typeof(Uri);
				case "date": case "dateTime": case "dateTime.tz": case "time": case "time.tz": return typeof(DateTime);
				default: return typeof(string);
			}
		}
	}

	/// <summary>A failed invoke: a SOAP fault (UPnP error code and description) or no answer (code 0).</summary>
	public class UPnPInvokeException : Exception
	{
		public readonly int ErrorCode;

		public UPnPInvokeException(string methodName, int errorCode, string description)
			: base(methodName + " failed: " + errorCode + " " + description)
		{
			ErrorCode = errorCode;
		}
	}
}
