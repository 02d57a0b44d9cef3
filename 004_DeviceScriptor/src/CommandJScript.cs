/*
 * Script command that runs its code with the JScript engine; the settings table gets this class's
 * full name under "Type", so OpenScript recreates a JScript command.
 */
using System;
using System.Collections;
using Intel.DotNetScriptEngine;

namespace DeviceScriptor
{
	/// <summary>Script command whose code is JScript.</summary>
	public class CommandJScript : CommandDotNetScript
	{
		public CommandJScript() : base(ScriptEngineType.JScript) { }

		public override string CommandName { get { return "JScript"; } }

		public override Hashtable Serialize
		{
			get
			{
				Hashtable h = base.Serialize;
				h["Type"] = typeof(CommandJScript).FullName;
				return h;
			}
			set { base.Serialize = value; }
		}
	}
}
