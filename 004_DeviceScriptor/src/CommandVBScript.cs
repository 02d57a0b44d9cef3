/*
 * Script command that runs its code with the VBScript engine; the settings table gets this class's
 * full name under "Type", so OpenScript recreates a VBScript command.
 */
using System;
using System.Collections;
using Intel.DotNetScriptEngine;

namespace DeviceScriptor
{
	/// <summary>Script command whose code is Visual Basic.</summary>
	public class CommandVBScript : CommandDotNetScript
	{
		public CommandVBScript() : base(ScriptEngineType.VBScript) { }

		public override string CommandName { get { return "VBScript"; } }

		public override Hashtable Serialize
		{
			get
			{
				Hashtable h = base.Serialize;
				h["Type"] = typeof(CommandVBScript).FullName;
				return h;
			}
			set { base.Serialize = value; }
		}
	}
}
