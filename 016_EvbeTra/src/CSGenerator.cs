/*
 * Fills a C# source template: each template line is copied to the output file unchanged, except
 * comment lines, which are dropped, and control-field lines, which are replaced by generated code.
 * The device and command-class lists given to the constructor feed the generated code: enums for
 * basic, generic and specific device types and command classes, one class per command class with
 * its version constant and command enum, switch cases that name a specific type, and one
 * frame-building method per command. The Generate_ methods and Structs write to sw, which Generate
 * opens and closes, and in this code they are called only from its dispatch. Generated names are
 * built by the same helper calls in several places, so the enums, classes and frame methods refer
 * to one another consistently.
 */
using Pridevex.ZWave.Xml.Application;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace EvbeTra
{
	public class CSGenerator : Generator
	{
		private const string DocSummaryTagName = "summary";
		private const string DocReturnsTagName = "returns";
		private const string DocParamTagName = "param";
		/// <summary>
		/// Prefix for every documentation line written into the generated code, so the output
		/// carries C# XML doc comments such as "/// &lt;summary&gt;".
		/// </summary>
		private const string LineComment = "/// ";
		
		/// <summary>
		/// Streams the template once, line by line. On an IOException both streams are closed, any
		/// further IOException from Close is ignored, and the original exception is rethrown.
		/// </summary>
		public override void Generate(string optionsCSTemplateFile, string optionsCSDefaultFileName)
		{
			sr = new StreamReader(optionsCSTemplateFile);
			sw = new StreamWriter(optionsCSDefaultFileName);
			try
			{
				string line;
				// currField is passed by ref so LineHasControlField can set it to the field on the
				// line, and the switch reads it only when that call returns true.
				string currField = null;
				
				while ((line = sr.ReadLine()) != null)
				{
					if (LineIsComment(line))
					{
						continue;
					}
					
					// A control-field line is replaced by generated output and is not itself
					// copied, and a field with no case below writes nothing.
					if (LineHasControlField(ref currField, line))
					{
						switch (currField)
						{
							case "GENERATING_INFO":
								Generate_Info();
								break;
							case "BASIC_DEVICE_ENUM":
								Generate_EnumNameKey(basicDeviceList, 3, false);
								break;
							case "GEN_DEVICE_ENUM":
								Generate_EnumNameKey(genericDeviceList, 3, false);
								break;
							case "SPEC_DEVICE_ENUM":
								Generate_SpecificDeviceEnum();
								break;
							case "COMMAND_CLASS_ENUM":
								Generate_EnumNameKey(commandClassList, 3, true);
								break;
							case "COMMAND_CLASS_DECL":
								Generate_CommandClassClass();
								break;
							case "SPEC_DEVICE_NAME":
								Generate_SpecificDeviceName();
								break;
							case "FRAME_DECL":
								Generate_FrameMethod();
								break;
						}
						continue;
					}
					
					sw.WriteLine (line);
				}
				
				sr.Close();
				sw.Close();
			}
			catch (IOException)
			{
				try
				{
					sr.Close();
				}
				catch (IOException)
				{
				}
				
				try
				{
					sw.Close();
				}
				catch (IOException)
				{
				}
				
				throw;
			}
		}
		
		/// <summary>
		/// Stores the lists for the generators and registers eight control-field names, the same
		/// eight the switch in Generate handles.
		/// </summary>
		public CSGenerator(Options opt, SortedList<string, BasicDevice> bDL, SortedList<string, GenericDevice> gDL, SortedList<string, CommandClass> cCL) : base()
		{
			options = opt;

			basicDeviceList = bDL;
			genericDeviceList = gDL;
			commandClassList = cCL;
			
			controlFieldList = new ArrayList();
			controlFieldList.Add ("GENERATING_INFO");
			controlFieldList.Add ("BASIC_DEVICE_ENUM");
			controlFieldList.Add ("FRAME_DECL");
			controlFieldList.Add ("SPEC_DEVICE_ENUM");
			controlFieldList.Add ("COMMAND_CLASS_ENUM");
			controlFieldList.Add ("GEN_DEVICE_ENUM");
			controlFieldList.Add ("SPEC_DEVICE_NAME");
			controlFieldList.Add ("COMMAND_CLASS_DECL");
		}
		
		/// <summary>
		/// Builds an opening XML tag: "summary" gives "&lt;summary&gt;", and EndTag gives
		/// "&lt;/summary&gt;".
		/// </summary>
		private string StartTag (string TagName)
		{
			return new StringBuilder().Append("<").Append(TagName).Append(">").ToString();
		}
		
		private string EndTag (string TagName)
		{
			return new StringBuilder().Append("</").Append(TagName).Append(">").ToString();
		}
		
		/// <summary>
		/// Writes one enum member per command class whose Key is 0 or above 31, and keys 1 through
		/// 31 are skipped. A member gets a comma unless its position i equals the list count, and i
		/// also counts skipped entries.
		/// </summary>
		private void Generate_EnumNameKey (SortedList<string, CommandClass> commandClassList, int tabLevel, bool HandleVersion)
		{
			string tabs = MakeTabs (tabLevel);
			
			int i = 0;
			foreach (KeyValuePair<string, CommandClass> entry in commandClassList)
			{
				i++;
				if (0 == entry.Value.Key || 31 < entry.Value.Key)
				{
					Generate_EnumNameKeyInternal (entry.Value, tabs, HandleVersion);
					
					if (i != commandClassList.Count)
					{
						sw.WriteLine (",");
					}
					else
					{
						sw.WriteLine();
					}
				}
			}
		}

		/// <summary>
		/// Writes the list without filtering. For three entries the first two end with "," and the
		/// third with a line break, so the members can sit directly inside an enum body.
		/// </summary>
		private void Generate_EnumNameKey (SortedList<string, BasicDevice> basicDeviceList, int tabLevel, bool HandleVersion)
		{
			string tabs = MakeTabs (tabLevel);
			
			int i = 0;
			foreach (KeyValuePair<string, BasicDevice> entry in basicDeviceList)
			{
				i++;
				Generate_EnumNameKeyInternal (entry.Value, tabs, HandleVersion);
				
				if (i != basicDeviceList.Count)
				{
					sw.WriteLine (",");
				}
				else
				{
					sw.WriteLine();
				}
			}
		}

		private void Generate_EnumNameKey (SortedList<string, GenericDevice> genericDeviceList, int tabLevel, bool HandleVersion)
		{
			string tabs = MakeTabs (tabLevel);
			
			int i = 0;
			foreach (KeyValuePair<string, GenericDevice> entry in genericDeviceList)
			{
				i++;
				Generate_EnumNameKeyInternal (entry.Value, tabs, HandleVersion);
				
				if (i != genericDeviceList.Count)
				{
					sw.WriteLine (",");
				}
				else
				{
					sw.WriteLine();
				}
			}
		}

		private void Generate_EnumNameKey (SortedList<string, SpecificDevice> specificDeviceList, int tabLevel, bool HandleVersion)
		{
			string tabs = MakeTabs (tabLevel);
			
			int i = 0;
			foreach (KeyValuePair<string, SpecificDevice> entry in specificDeviceList)
			{
				i++;
				Generate_EnumNameKeyInternal (entry.Value, tabs, HandleVersion);
				
				if (i != specificDeviceList.Count)
				{
					sw.WriteLine (",");
				}
				else
				{
					sw.WriteLine();
				}
			}
		}

		/// <summary>
		/// Used for the nested cmds enum of each generated command-class class.
		/// </summary>
		private void Generate_EnumNameKey (SortedList<string, Command> commandList, int tabLevel, bool HandleVersion)
		{
			string tabs = MakeTabs (tabLevel);
			
			int i = 0;
			foreach (KeyValuePair<string, Command> entry in commandList)
			{
				i++;
				Generate_EnumNameKeyInternal (entry.Value, tabs, HandleVersion);
				
				if (i != commandList.Count)
				{
					sw.WriteLine (",");
				}
				else
				{
					sw.WriteLine();
				}
			}
		}

		/// <summary>
		/// Writes a summary block from the entry's comment, then "name = 0xKK" with no line end,
		/// leaving the comma or line break to the caller. The hex value has at least two digits, so
		/// key 5 gives 0x05.
		/// </summary>
		private void Generate_EnumNameKeyInternal (ZWClass zw_c, string tabs, bool HandleVersion)
		{
			sw.WriteLine (tabs + LineComment + StartTag (DocSummaryTagName));
			sw.WriteLine (tabs + LineComment + zw_c.comment);
			sw.WriteLine (tabs + LineComment + EndTag (DocSummaryTagName));

			string name;
			name = zw_c.name;
			// Only command classes of version 2 or higher get a suffix, so version 3 turns name X
			// into X_V3, the same member name Structs writes after "cmdClass.".
			if (HandleVersion == true)
			{
				CommandClass cmdClass = zw_c as CommandClass;
				if (null != cmdClass)
				{
					if (1 < cmdClass.version)
					{
						name += "_V" + cmdClass.version.ToString();
					}
				}
			}
			
			sw.Write ("{0}{1} = 0x{2:X2}", tabs, 
					                  name, 
					                  zw_c.key);
		}

		/// <summary>
		/// Emits one enum per generic device, named by the cut generic name, at indent level 2 with
		/// members at level 3. The configured not-used member comes first, followed by the specific
		/// devices. C# allows a trailing comma in an enum, so a generic device with no specific
		/// devices still yields a valid enum.
		/// </summary>
		private void Generate_SpecificDeviceEnum()
		{
			int tabLevel = 2;
			string tabs1 = MakeTabs (tabLevel);
			string tabs2 = MakeTabs (tabLevel + 1);
			
			foreach (KeyValuePair<string, GenericDevice> entry in genericDeviceList)
			{
				GenericDevice genericDevice = entry.Value;
				string cutName = CutUpperUnderscoreToMixedUpperLower (genericDevice.name, options.CSGenericDeviceNamePrefix, "");
				
				sw.WriteLine (tabs1 + LineComment + StartTag (DocSummaryTagName));
				sw.WriteLine (tabs1 + LineComment + cutName + " " + options.CSSpecificTypeEnumComment);
				sw.WriteLine (tabs1 + LineComment + EndTag (DocSummaryTagName));
				
				sw.WriteLine (tabs1 + "public enum {0}", cutName);
				sw.WriteLine (tabs1 + "{");
				sw.WriteLine (tabs2 + LineComment + StartTag (DocSummaryTagName));
				sw.WriteLine (tabs2 + LineComment + options.CSSpecificTypeEnumNotUsedComment);
				sw.WriteLine (tabs2 + LineComment + EndTag (DocSummaryTagName));
				sw.WriteLine (tabs2 + options.CSSpecificTypeEnumNotUsed + ",");
				Generate_EnumNameKey (genericDevice.SpecificDeviceList, tabLevel + 1, false);
				sw.WriteLine (tabs1 + "}");
			}
		}
		
		/// <summary>
		/// Emits one class per command class with Key 0 or above 31, the same filter
		/// Generate_FrameMethod uses, so every class a frame method names is generated.
		/// </summary>
		private void Generate_CommandClassClass()
		{
			int tabLevel = 2;
			string tabs1 = MakeTabs (tabLevel);
			string tabs2 = MakeTabs (tabLevel + 1);
			
			string ccName = options.CSCommandClassNamePrefix;
			
			foreach (KeyValuePair<string, CommandClass> entry in commandClassList)
			{
				CommandClass commandClass = entry.Value;
				
				if (0 == commandClass.Key || 31 < commandClass.Key)
				{
					string version;
					version = "";
				
					if (1 < commandClass.version)
					{
						// This suffix has no underscore, so version 2 gives the prefix, the cut
						// name and "V2", matching what Structs builds from ccValue and
						// constagVersion.
						version = "V" + commandClass.version.ToString();
					}
				
					string cutName = CutUpperUnderscoreToMixedUpperLower (commandClass.name, options.CSCommandClassPrefix, "");
					// constName is taken before the prefix is prepended, so the version constant
					// holds only the uppercased cut name plus the configured postfix.
					string constName = cutName.ToUpper();
					cutName = ccName + cutName;
				
					sw.WriteLine (tabs1 + LineComment + StartTag (DocSummaryTagName));
					sw.WriteLine (tabs1 + LineComment + options.CSCommandClassComment + " " + cutName + version);
					sw.WriteLine (tabs1 + LineComment + EndTag (DocSummaryTagName));
				
					sw.WriteLine (tabs1 + "public class {0}", cutName + version);
					sw.WriteLine (tabs1 + "{");
				
					sw.WriteLine (tabs2 + LineComment + StartTag (DocSummaryTagName));
					sw.WriteLine (tabs2 + LineComment + options.CSCommandClassVersionComment);
					sw.WriteLine (tabs2 + LineComment + EndTag (DocSummaryTagName));
					sw.WriteLine (tabs2 + "public const byte {0}{1} = 0x{2:X2};", constName,
							                                                 options.CSCommandClassVersionConstPostfix,
							                                                 commandClass.version);
				
					sw.WriteLine (tabs2 + LineComment + StartTag (DocSummaryTagName));
					sw.WriteLine (tabs2 + LineComment + options.CSCommandEnumListComment);
					sw.WriteLine (tabs2 + LineComment + EndTag (DocSummaryTagName));
				
					sw.WriteLine (tabs2 + "public enum cmds");
					sw.WriteLine (tabs2 + "{");
					// Commands are indented one level deeper than tabs2 because they sit inside
					// the cmds enum.
					Generate_EnumNameKey (commandClass.CommandList, tabLevel + 2, false);
					sw.WriteLine (tabs2 + "}");
				
					// Each command also gets a class-level const of type cmds with the same name,
					// and Structs refers to commands through that const as Class.COMMAND.
					foreach (KeyValuePair<string, Command> cmdEntry in commandClass.CommandList)
					{
						Command command = cmdEntry.Value;
						string enumerator = new StringBuilder().Append("public const cmds ").Append(command.name).Append(" = cmds.").Append(command.name).Append(";").ToString();
						sw.WriteLine (tabs2 + LineComment + StartTag (DocSummaryTagName));
						sw.WriteLine (tabs2 + LineComment + enumerator);
						sw.WriteLine (tabs2 + LineComment + EndTag (DocSummaryTagName));
						sw.WriteLine (tabs2 + enumerator);
					}
				
					sw.WriteLine (tabs1 + "}");
				}
			}
		}

		/// <summary>
		/// Writes a case label and a return line per generic device, so the template must supply
		/// the surrounding switch and a variable named specific. The cast target comes from the
		/// same CutUpperUnderscoreToMixedUpperLower call and options as
		/// Generate_SpecificDeviceEnum, so it names that enum.
		/// </summary>
		private void Generate_SpecificDeviceName()
		{
			foreach (KeyValuePair<string, GenericDevice> entry in genericDeviceList)
			{
				GenericDevice genericDevice = entry.Value;
				string cutName = CutUpperUnderscoreToMixedUpperLower (genericDevice.name, options.CSGenericDeviceNamePrefix, "");
				
				sw.WriteLine ("{0}case GenericType.{1}:", MakeTabs(3), genericDevice.name);
				sw.WriteLine ("{0}return (({1})(specific)).ToString();", MakeTabs(4), cutName);
			}
		}
		
		/// <summary>
		/// Walks the filtered command classes in list order and writes one frame method for each of
		/// their commands.
		/// </summary>
		private void Generate_FrameMethod()
		{
			foreach (KeyValuePair<string, CommandClass> cmdClassEntry in commandClassList)
			{
				if (0 == cmdClassEntry.Value.Key || 31 < cmdClassEntry.Value.Key)
				{
					foreach (KeyValuePair<string, Command> entry in cmdClassEntry.Value.CommandList)
					{
						Structs (cmdClassEntry.Value, entry.Value);
					}
				}
			}
		}
		
		/// <summary>
		/// Writes one frame-building method per command, skipping commands whose name ends with the
		/// encapsulated-command identifier. The param tags, signature and call arguments all apply
		/// MakeLegalMixCaseIdentifier to the same Param entries in the same order, so their names
		/// agree, and other entry types in paramList are skipped.
		/// </summary>
		private void Structs (CommandClass cmdClass, ParameterGroup cmd)
		{
			string tabs = MakeTabs(2);
		
			if (! cmd.name.EndsWith(options.CHEncapsulatedCommandIdentifier))
			{
				string version;
				version = "";
				string constagVersion;
				constagVersion = "";
		
				// Add suffix version to the structure of the commands
				if (1 < cmdClass.version)
				{
					// "_V2" matches the versioned command-class enum member and goes into the
					// frame name, while "V2" matches the class name from
					// Generate_CommandClassClass.
					version = "_V" + cmdClass.version.ToString();
					constagVersion = "V" + cmdClass.version.ToString();
				}
	
				sw.WriteLine (tabs + LineComment + StartTag (DocSummaryTagName));
				sw.WriteLine ("{0}{1}ZW_{2}_FRAME", tabs, LineComment, cmd.name + version);
				sw.WriteLine (tabs + LineComment + EndTag (DocSummaryTagName));
		
				foreach (ZWClass entry in cmd.paramList)
				{
					if (entry is Param)
					{
						Param aParam = entry as Param;
						sw.WriteLine ("{0}{1}<{2} name=\"{3}\">{4}{5}", tabs, LineComment, DocParamTagName, MakeLegalMixCaseIdentifier (aParam.name, cmd.name), aParam.comment, EndTag (DocParamTagName));
					}
				}
				sw.WriteLine (tabs + LineComment + StartTag (DocReturnsTagName) + EndTag (DocReturnsTagName));
			
				sw.Write ("{0}public byte[] ZW_{1}Frame(", tabs, UpperUnderscoreToMixedUpperLower (cmd.Name + version, ""));
	
/*	{0}return_type MethodName (param1Type paramName1, param2Type paramName2, etc)	*/
				string sep = "";
				// sep is empty before the first Param and "," after it, so Params a and b give
				// "byte a,byte b", and no Params gives "()".
				for (int i = 0; i < cmd.paramList.Count; i++)  
				{
					if (cmd.paramList[i] is Param)
					{
						Param param = (cmd.paramList[i] as Param);
						sw.Write ("{0}byte {1}", sep, MakeLegalMixCaseIdentifier (param.name, cmd.name));
						sep = ",";
					}
				}
				sw.WriteLine (")");
				sw.WriteLine (tabs + "{");
				
				string ccName;
				ccName = options.CSCommandClassNamePrefix;
				string ccValue;
				ccValue = CutUpperUnderscoreToMixedUpperLower (cmdClass.name, options.CSCommandClassPrefix, "");
				ccValue =  ccName + ccValue;
				// The emitted call passes the command-class enum value and the command's const,
				// both cast to byte, followed by the Params in signature order.
				sw.Write("{0}{1}return FillCmd((byte)cmdClass.{2},(byte){3}.{4}", tabs, MakeTabs(1), cmdClass.name+version, ccValue+constagVersion, cmd.name );
				// A comma is written before each Param argument, so none is written when there
				// are no Params.
				for (int i = 0; i < cmd.paramList.Count; i++)  
				{
					if (cmd.paramList[i] is Param)
					{
						Param param = (cmd.paramList[i] as Param);						
						sw.Write("," + MakeLegalMixCaseIdentifier(param.name, cmd.name));
					}
				}
				sw.WriteLine (");");
				sw.WriteLine (tabs + "}");
				sw.WriteLine ("");
			}
		}
		
		/// <summary>
		/// Writes one doc line with the local time of generation, so the output differs on every
		/// run.
		/// </summary>
		protected void Generate_Info()
		{
			sw.WriteLine ("/// " + "Generated on: " + System.DateTime.Now.ToString());
		}
	}
}
