/*
 * Fills a C header template from the basic device, generic device and command class lists.
 * Generate reads the template line by line through the base class helpers: it drops ## lines,
 * replaces a line naming a known control field with the generated block, and copies every other
 * line. The blocks go through the shared writer sw, which Generate opens, so WriteDefine,
 * WriteParameterDefines and WriteFrameStruct only work while Generate runs. Entries follow the key
 * order of the sorted lists.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Pridevex.ZWave.Xml.Application;

namespace EvbeTra
{
	/// <summary>
	/// Writes the C header of the definitions from a template: device, class and command defines,
	/// defines of the named parameter values, and one frame struct per command. Classes of version
	/// 2 and up get _V2 (and so on) after every name.
	/// </summary>
	public class CHGenerator : Generator
	{
		/// <summary>
		/// Names are padded to 48 characters (56 minus the 8 of "#define "), so values line up at
		/// column 56; a longer name is not cut and pushes its value right.
		/// </summary>
		private const int DefineColumn = 56;

		public CHGenerator(Options opt, SortedList<string, BasicDevice> bDL, SortedList<string, GenericDevice> gDL, SortedList<string, CommandClass> cCL)
		{
			options = opt;
			basicDeviceList = bDL;
			genericDeviceList = gDL;
			commandClassList = cCL;
			// Only these names count as %%NAME%% lines; any other %%...%% line is copied as text.
			controlFieldList = new ArrayList(new string[] { "GENERATING_INFO", "BASIC_DEVICE_DEFINES", "GENERIC_DEVICE_DEFINES",
				"COMMAND_CLASS_DEFINES", "COMMAND_DEFINES", "PARAMETER_DEFINES", "FRAME_STRUCTS" });
		}

		public override void Generate(string templateFile, string outputFile)
		{
			string[] template = File.ReadAllLines(templateFile);
			using (sw = new StreamWriter(outputFile))
			{
				string currField = null;
				foreach (string line in template)
				{
					// This check comes before the control field test, so a line such as ##
					// %%FRAME_STRUCTS%% is dropped, not expanded.
					if (LineIsComment(line))
						continue;
					if (!LineHasControlField(ref currField, line))
					{
						sw.WriteLine(line);
						continue;
					}
					switch (currField)
					{
						case "GENERATING_INFO":
							// This is the local time of the run, so two runs on the same input
							// give different files.
							sw.WriteLine("/* Generated on: {0} */", System.DateTime.Now);
							break;
						case "BASIC_DEVICE_DEFINES":
							foreach (BasicDevice bd in basicDeviceList.Values)
								WriteDefine(bd.name, bd.key);
							break;
						case "GENERIC_DEVICE_DEFINES":
							foreach (GenericDevice gd in genericDeviceList.Values)
							{
								sw.WriteLine();
								sw.WriteLine("/* Device class {0} */", gd.help);
								WriteDefine(gd.name, gd.key);
								foreach (SpecificDevice sd in gd.SpecificDeviceList.Values)
									WriteDefine(sd.name, sd.key);
							}
							break;
						case "COMMAND_CLASS_DEFINES":
							foreach (CommandClass cc in commandClassList.Values)
								WriteDefine(cc.name + VersionSuffix(cc), cc.key);
							break;
						case "COMMAND_DEFINES":
							foreach (CommandClass cc in commandClassList.Values)
							{
								sw.WriteLine();
								sw.WriteLine("/* Command class {0}, version {1} */", cc.name, cc.version);
								// Every occurrence of the class prefix is removed, not only a
								// leading one; for COMMAND_CLASS_FOO at version 2 the name passed
								// is FOO_VERSION_V2 and the value 0x02.
								WriteDefine(cc.name.Replace(options.CSCommandClassPrefix, "") + "_VERSION" + VersionSuffix(cc), cc.version);
								foreach (Command cmd in cc.CommandList.Values)
									WriteDefine(cmd.name + VersionSuffix(cc), cmd.key);
							}
							break;
						case "PARAMETER_DEFINES":
							foreach (CommandClass cc in commandClassList.Values)
								foreach (Command cmd in cc.CommandList.Values)
									WriteParameterDefines(cmd, cmd.name, VersionSuffix(cc));
							break;
						case "FRAME_STRUCTS":
							foreach (CommandClass cc in commandClassList.Values)
								foreach (Command cmd in cc.CommandList.Values)
									WriteFrameStruct(cmd, VersionSuffix(cc));
							break;
					}
				}
			}
		}

		private static string VersionSuffix(CommandClass cc)
		{
			// Version 2 gives "_V2"; a version of 1, 0 or below gives no suffix.
			return cc.version > 1 ? "_V" + cc.version : "";
		}

		private void WriteDefine(string name, int value)
		{
			// X2 pads to two hex digits but does not cut: 5 gives 0x05 and 300 gives 0x12C.
			sw.WriteLine("#define {0} 0x{1:X2}", ZWClass.DefineName(name).PadRight(DefineColumn - 8), value);
		}

		/// <summary>
		/// One define per named value (bitflag, const, enum, and each value of a fieldenum), named
		/// command_parameter_value.
		/// </summary>
		private void WriteParameterDefines(ParameterGroup group, string prefix, string version)
		{
			// Variant groups recurse; every other item is cast to Param, so an item of another
			// type throws.
			foreach (ZWClass item in group.ParamList)
			{
				if (item is VariantGroup)
				{
					WriteParameterDefines((VariantGroup)item, prefix + "_" + item.name, version);
					continue;
				}
				foreach (ParamField field in ((Param)item).FieldList)
				{
					if (!field.HasPosibleDefine())
						continue;
					// A fieldenum writes one define per entry of its list; any other field writes
					// one define at index 0.
					int count = field.FieldName == "fieldenum" ? field.FieldenumListLen : 1;
					for (int i = 0; i < count; i++)
					{
						string name = field.FieldName == "fieldenum" ? field.name + "_" + field.GetDefineName(i) : field.GetDefineName(i);
						// For command CMD, parameter P and value V in a version 2 class, the name
						// passed is CMD_P_V_V2.
						WriteDefine(prefix + "_" + item.name + "_" + name + version, field.GetDefineValue(i));
					}
				}
			}
		}

		/// <summary>
		/// The frame as bytes: command class, command, then each parameter; a parameter of n bytes
		/// gives name1 (MSB) to nameN, one of unknown length its first byte.
		/// </summary>
		private void WriteFrameStruct(Command cmd, string version)
		{
			string frame = "ZW_" + ZWClass.DefineName(cmd.name) + version + "_FRAME";
			sw.WriteLine();
			sw.WriteLine("/* {0} */", cmd.help);
			sw.WriteLine("typedef struct _{0}_", frame);
			sw.WriteLine("{");
			sw.WriteLine("\tBYTE\tcmdClass;\t/* The command class */");
			sw.WriteLine("\tBYTE\tcmd;\t/* The command */");
			WriteFrameMembers(cmd, "");
			// The doubled brace is String.Format's escape and writes a single }.
			sw.WriteLine("}} {0};", frame);
		}

		private void WriteFrameMembers(ParameterGroup group, string prefix)
		{
			foreach (ZWClass item in group.ParamList)
			{
				if (item is VariantGroup)
				{
					sw.WriteLine("\t/* variant group {0} */", item.name);
					// The prefix is replaced, not appended, so members of a nested group carry
					// only their innermost group's name; group.name is the fallback when a name
					// has no letter.
					WriteFrameMembers((VariantGroup)item, MakeLegalMixCaseIdentifier(item.name, group.name) + "_");
					continue;
				}
				Param param = (Param)item;
				string member = prefix + MakeLegalMixCaseIdentifier(param.name, group.name);
				int bytes = param.GetNumberOfBytes();
				if (bytes == 1)
				{
					sw.WriteLine("\tBYTE\t{0};", member);
				}
				else if (bytes > 1)
				{
					for (int i = 1; i <= bytes; i++)
						sw.WriteLine("\tBYTE\t{0}{1};{2}", member, i, i == 1 ? "\t/* MSB */" : (i == bytes ? "\t/* LSB */" : ""));
				}
				else
				{
					// A count of zero or below is taken as variable length: only the first byte is
					// declared, so the struct does not cover the rest.
					sw.WriteLine("\tBYTE\t{0}1;\t/* first byte of {1}, variable length */", member, param.TypeOfParam);
				}
			}
		}
	}
}
