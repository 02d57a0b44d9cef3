/*
 * Turns objects from another device model, read only through reflection by member name, into a
 * typed tree in which a device holds its embedded devices and services, and a service holds its
 * state variables, then its actions, and then their arguments. Each argument finds its related
 * state variable among the state variables its service has already built. A static
 * GetPrefixFromDevice method on a type the caller supplies gives each device its prefix.
 * DLNABuilderPlugin is a base class of overridable build hooks, most returning empty arrays, plus
 * static helpers that edit template text by tags and lines.
 */
using System;
using System.Reflection;
using System.Collections;
using System.IO;

namespace DLNABuilder
{
	public class UPnPDevice
	{
		public readonly string DeviceURN;
		public readonly string FriendlyName;
		public System.IO.FileInfo AddEmbeddedDeviceFromConfigurationFile = null;
		public readonly UPnPDevice[] EmbeddedDevices;
		public readonly UPnPService[] Services;
		public readonly UPnPDevice Parent = null;
		public readonly string Prefix;
		public readonly object Reserved;
		public bool DependsOn;
		public readonly ArrayList ReservedList;

		/// <summary>
		/// Used only for embedded devices. The chained constructor builds this device's whole
		/// subtree first, so Parent is still null while that happens and is set only afterwards.
		/// </summary>
		private UPnPDevice(object device, UPnPDevice pDevice, Type DeviceBuilderType):this(device, DeviceBuilderType)
		{
			// This already sets:
			// DeviceURN
			// FriendlyName
			// EmbeddedDevices
			// Services

			// Now we will select the parent device
			Parent = pDevice;
		}
		/// <summary>
		/// Builds depth-first: every embedded device (recursively) is built before this device's
		/// FriendlyName, Services and Prefix are assigned. DeviceURN is read as a property, but
		/// FriendlyName, EmbeddedDevices and Services are read as public fields.
		/// </summary>
		public UPnPDevice(object device, Type DeviceBuilderType)
		{
			// One list is reused for embedded devices and then services, so it is cleared before
			// each fill.
			ArrayList L = new ArrayList();
			Reserved = device;
			ReservedList = new ArrayList();

			PropertyInfo P = device.GetType().GetProperty("DeviceURN",BindingFlags.Instance|BindingFlags.Public);
			DeviceURN = (string)P.GetValue(device,new object[]{});
			DependsOn = false;

			FieldInfo F = device.GetType().GetField("EmbeddedDevices");
			object[] ED = (object[])F.GetValue(device);
			L.Clear();

			// An empty EmbeddedDevices array gives an empty array here and ends the recursion.
			foreach(object O in ED)
			{
				L.Add( new UPnPDevice( O, this, DeviceBuilderType ) );
			}
			EmbeddedDevices = (UPnPDevice[])L.ToArray(typeof(UPnPDevice));

			F = device.GetType().GetField("FriendlyName",BindingFlags.Instance|BindingFlags.Public);
			FriendlyName = (string)F.GetValue(device);

			F = device.GetType().GetField("Services");
			object[] S = (object[])F.GetValue(device);
			L.Clear();

			foreach(object O in S)
			{
				L.Add(new UPnPService(O,this));
			}
			Services = (UPnPService[])L.ToArray(typeof(UPnPService));

			// The method is static, so it is invoked with a null target and the raw device object
			// as its one argument.
			MethodInfo Info = DeviceBuilderType.GetMethod("GetPrefixFromDevice",BindingFlags.Static|BindingFlags.Public);
			object[] PDevice = new object[]{device};
			Prefix = (string)Info.Invoke(null,PDevice);
		}
	}
	public class UPnPService
	{
		public readonly string ServiceURN;
		public readonly UPnPDevice Parent;
		public UPnPAction[] Actions;
		public UPnPStateVariable[] StateVariables;

		/// <summary>
		/// State variables must be built before actions, because each UPnPArgument walks
		/// Parent.StateVariables. With the order reversed that array would still be null and the
		/// foreach would throw.
		/// </summary>
		public UPnPService(object sv, UPnPDevice pDevice)
		{
			Parent = pDevice;
			object[] O;
			ArrayList L = new ArrayList();

			PropertyInfo property=sv.GetType().GetProperty("ServiceURN",BindingFlags.Instance|BindingFlags.Public);
			ServiceURN = (string)property.GetValue(sv,new object[]{});

			// State variables come from a GetStateVariables method returning object[], while
			// actions come from an Actions property read as an IList.
			MethodInfo method=sv.GetType().GetMethod("GetStateVariables",BindingFlags.Instance|BindingFlags.Public);
			O = (object[])method.Invoke(sv,new object[]{});

			L.Clear();
			foreach(object o in O)
			{
				L.Add(new UPnPStateVariable(o,this));
			}
			StateVariables = (UPnPStateVariable[]) L.ToArray(typeof(UPnPStateVariable));

			L.Clear();
			property = sv.GetType().GetProperty("Actions",BindingFlags.Instance|BindingFlags.Public);
			IList Lt = (IList)property.GetValue(sv,new object[]{});
			foreach(object o in Lt)
			{
				L.Add(new UPnPAction(o,this));
			}
			Actions = (UPnPAction[])L.ToArray(typeof(UPnPAction));
		}
	}
	public class UPnPAction
	{
		public readonly string Name;
		public readonly UPnPService Parent;
		public readonly UPnPArgument[] Arguments;

		public UPnPAction(object a, UPnPService p)
		{
			Parent = p;
			FieldInfo field = a.GetType().GetField("Name",BindingFlags.Instance|BindingFlags.Public);
			Name = (string)field.GetValue(a);

			PropertyInfo property = a.GetType().GetProperty("Arguments",BindingFlags.Instance|BindingFlags.Public);
			IList ARGS = (IList)property.GetValue(a,new object[]{});
			ArrayList L = new ArrayList();

			foreach(object Arg in ARGS)
			{
				L.Add(new UPnPArgument(Arg,this));
			}

			Arguments = (UPnPArgument[])L.ToArray(typeof(UPnPArgument));
		}
	}

	public enum UPnPArgumentTypes
	{
		IN,
		OUT,
		RETURN
	}
	public class UPnPArgument
	{
		public readonly string Name;
		public readonly UPnPArgumentTypes ArgumentType;
		public readonly UPnPStateVariable RelatedStateVariable;

		/// <summary>
		/// Direction "in" maps to IN and "out" to OUT; any other string leaves the default IN, the
		/// enum's first value. IsReturnValue then overrides both, so Direction "out" with
		/// IsReturnValue true gives RETURN.
		/// </summary>
		public UPnPArgument(object arg,UPnPAction pAction)
		{
			FieldInfo field = arg.GetType().GetField("Name",BindingFlags.Instance|BindingFlags.Public);
			Name = (string)field.GetValue(arg);

			field = arg.GetType().GetField("Direction",BindingFlags.Instance|BindingFlags.Public);
			if((string)field.GetValue(arg) == "in")
				ArgumentType = UPnPArgumentTypes.IN;
			if((string)field.GetValue(arg) == "out")
				ArgumentType = UPnPArgumentTypes.OUT;

			field = arg.GetType().GetField("IsReturnValue",BindingFlags.Instance|BindingFlags.Public);
			if((bool)field.GetValue(arg)) ArgumentType = UPnPArgumentTypes.RETURN;

			// StateVarName is read from a non-public field. The first state variable with an equal
			// name is taken, and with no match RelatedStateVariable stays null.
			field = arg.GetType().GetField("StateVarName",BindingFlags.Instance|BindingFlags.NonPublic);
			string SVar = (string)field.GetValue(arg);
			foreach(UPnPStateVariable sv in pAction.Parent.StateVariables)
			{
				if(SVar == sv.Name)
				{
					RelatedStateVariable = sv;
					break;
				}
			}
		}	
	}
	public class UPnPStateVariable
	{
		public readonly string Name;
		public readonly UPnPService Parent;
		public readonly string UPnPType;

		public UPnPStateVariable(object sv, UPnPService pService)
		{
			Parent = pService;
			PropertyInfo property = sv.GetType().GetProperty("Name",BindingFlags.Instance | BindingFlags.Public);
			Name = (string)property.GetValue(sv,new object[]{});

			property = sv.GetType().GetProperty("ValueType",BindingFlags.Instance | BindingFlags.Public);
			UPnPType = (string)property.GetValue(sv,new object[]{});
		}
	}

	public class DLNABuilderPlugin
	{
		protected DLNASettings CurrentSettings;
		public readonly DirectoryInfo Components;

		/// <summary>
		/// Components is found two directories above the startup folder. If no such folder exists,
		/// the [0] index throws.
		/// </summary>
		public DLNABuilderPlugin()
		{
			DirectoryInfo Root = new DirectoryInfo( System.Windows.Forms.Application.StartupPath ).Parent.Parent;
			Components = Root.GetDirectories("Components")[0];
		}

		public virtual string[] Methods()
		{
			return new string[0];
		}
		/// <summary>
		/// Subclasses read the stored settings through CurrentSettings in later hooks.
		/// </summary>
		public virtual void Initialize(DLNASettings settings)
		{
			CurrentSettings = settings;
		}
		public virtual void PreBuild(UPnPDevice[] devices)
		{
		}
		public virtual void PostBuild(UPnPDevice[] devices, DirectoryInfo SavePath)
		{

		}
		public virtual string[] GetDeviceBuilderConfigurationFileName()
		{
			return new string[]{};
		}
		public virtual void GetPluginInfo(out string Name, out string Description)
		{
			Name = "";
			Description = "";
		}
		/// <summary>
		/// The default only shows a message naming the plugin and returns Current unchanged;
		/// overrides return edited settings.
		/// </summary>
		public virtual DLNASettings ShowAdvanced(DLNASettings Current)
		{
			string name, desc;
			GetPluginInfo(out name, out desc);
			System.Windows.Forms.MessageBox.Show("Advanced controls not available for " + name, "Intel Code Wizard for DLNA");
			return Current;
		}
		public virtual string[] ApplicationIncludes()
		{
			return new string[0];
		}
		public virtual string[] ApplicationGlobals()
		{
			return new string[0];
		}
		public virtual string[] Main_VariableInit()
		{
			return new string[0];
		}
		public virtual string[] Main_Init()
		{
			return new string[0];
		}
		public virtual string[] Main_Shutdown()
		{
			return new string[0];
		}
		public virtual string[] PrecompilerDefines()
		{
			return new string[0];
		}
		public virtual DirectoryInfo[] CopyFolder()
		{
			return new DirectoryInfo[0];
		}
		public virtual DirectoryInfo[] AdditionalFolderSearchPath()
		{
			return new DirectoryInfo[0];
		}
		public virtual DirectoryInfo[] ProjectReferences()
		{
			return new DirectoryInfo[0];
		}
		/// <summary>
		/// Unlike the other hooks, this has no usable default, so a plugin must override it if the
		/// builder calls it.
		/// </summary>
		public virtual void IPAddressMonitor(out string[] MethodHandler)
		{
			throw new Exception("You must specify an IPAddress Monitor");
		}
		public virtual string[] AdditionalLibraryDependencies()
		{
			return new string[0];
		}
		public virtual DirectoryInfo[] AdditionalLibrarySearchPath()
		{
			return new DirectoryInfo[0];
		}

		/// <summary>
		/// Deletes each span from a BeginTag through the end of the first EndTag, repeating until
		/// no BeginTag remains. EndTag is searched from the start of the string on each pass.
		/// Example: "a&lt;b&gt;x&lt;/b&gt;c" with "&lt;b&gt;","&lt;/b&gt;" gives x=1, y=5+4=9, so 8
		/// characters go and "ac" remains.
		/// </summary>
		public static string RemoveAndClearTag(string BeginTag, string EndTag, string data)
		{
			int x, y;
			x = data.IndexOf(BeginTag);
			while (x != -1)
			{
				y = data.IndexOf(EndTag)+EndTag.Length;
				data = data.Remove(x, (y-x));
				x = data.IndexOf(BeginTag);
			}
			return(data);
		}
		/// <summary>
		/// Keeps the enclosed text and drops every occurrence of both markers.
		/// </summary>
		public static string RemoveTag(string BeginTag, string EndTag, string data)
		{
			data = data.Replace(BeginTag, "");
			data = data.Replace(EndTag, "");
			return(data);
		}
		/// <summary>
		/// Returns the text between the first BeginTag and the first EndTag, excluding both.
		/// Example: "a[x]b" with "[","]" gives x=1+1=2, y=3, so the result is "x".
		/// </summary>
		public static string GetTextBetweenTags(string WS, string BeginTag, string EndTag)
		{
			int x, y;
			string RetVal;
			x = WS.IndexOf(BeginTag);
			y = WS.IndexOf(EndTag);
			x += BeginTag.Length;

			RetVal = WS.Substring(x, y - x);
			return(RetVal);
		}
		/// <summary>
		/// Inserts just before the first occurrence of Tag.
		/// </summary>
		public static string InsertTextBeforeTag(string WS, string Tag, string TextToInsert)
		{
			int x = WS.IndexOf(Tag);
			return(WS.Insert(x,TextToInsert));
		}

		/// <summary>
		/// Returns the index just past the first '\n' at or after StartPos, or -1 if there is none.
		/// Example: "ab\ncd" from 0 gives 3.
		/// </summary>
		public static int GetIndexOfNextLine(string WS, int StartPos)
		{
			int i;
			for (i = StartPos; i < WS.Length; i++)
			{
				if (WS[i] == '\n')
				{
					return i + 1;
				}
			}
			return -1;
		}
		public static int GetIndexOfNextLine(string WS, string SearchString)
		{
			int Pos;
			Pos = WS.IndexOf(SearchString);

			if (Pos != -1)
			{
				return GetIndexOfNextLine(WS, Pos);
			}
			return -1;
		}
		/// <summary>
		/// Replaces text from the start of SearchString through the end of its line, including the
		/// newline. Text before SearchString on that line is kept, and NewString must carry its own
		/// newline. If the line has no trailing '\n', WS comes back unchanged.
		/// </summary>
		public static string ReplaceLine(string WS, string SearchString, string NewString)
		{
			int Pos = WS.IndexOf(SearchString);
			int NextPos;
			string RetVal = WS;
			if (Pos != -1)
			{
				// The substring is found!
				NextPos = GetIndexOfNextLine(WS, Pos);
				if (NextPos != -1)
				{
					RetVal = WS.Remove(Pos, (NextPos - Pos));
					RetVal = RetVal.Insert(Pos, NewString);
				}
			}
			return RetVal;
		}
		/// <summary>
		/// Like ReplaceLine without an insert. A match on a final line with no trailing newline is
		/// left in place.
		/// </summary>
		public static string DeleteLine(string WS, string SearchString)
		{
			int Pos = WS.IndexOf(SearchString);
			int NextPos;
			string RetVal = WS;

			if (Pos != -1)
			{
				// The substring is found!
				NextPos = GetIndexOfNextLine(WS, Pos);
				if (NextPos != -1)
				{
					RetVal = WS.Remove(Pos, (NextPos - Pos));
				}
			}
			return RetVal;
		}
	}
    /// <summary>
    /// Passed to Initialize. CustomSettings holds plugin-specific values keyed as each plugin
    /// chooses.
    /// </summary>
    public class DLNASettings
	{
		public string SavePath;
		public TargetPlatform Target;
		public UPnPDevice[] RootDevices;
		public Hashtable CustomSettings = new Hashtable();

		public DLNASettings()
		{
		}
	}
	public enum TargetPlatform
	{
		Posix,
		Win32, 
		PocketPC, 
		WinCE,
		SymbianOS,
		Symbian,
		WindowsMobile5,
		WindowsMobile6,
		GCC,
		NMAKE,
		VisualStudio7Native,
		CodeWarrior,
		Metrowerks
	}
}
