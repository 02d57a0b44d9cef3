/*
 * Holds the program settings, with defaults taken from the executable's folder, and reads or
 * writes seven of them through an ini file in that folder. The constructor sets the file path and
 * the defaults. LoadOptions overlays values from the file, and SaveOptions writes them back. The
 * other properties keep their built-in values and are never stored.
 */
using System.IO;

namespace EvbeTra
{
	/// <summary>
	/// The program's settings, kept in an ini file beside the executable: default output files and
	/// folders, the C header template, the XML schema and the names the generators use.
	/// </summary>
	public class Options
	{
		private IniFile iniFile;

		public Options(string appPath, string iniFileName)
		{
			iniFile = new IniFile(Path.Combine(appPath, iniFileName));
			// The folders default to the program folder until LoadOptions reads others.
			FileInitialDirectory = appPath;
			CSOutputFileLocation = appPath;
			CHOutputFileLocation = appPath;
			// The template is expected beside the executable unless the ini file names another.
			CHTemplateFile = Path.Combine(appPath, "ZW_classcmd.template.h");
		}

		public string FileInitialDirectory { get; set; }
		public string XMLSchemaFile { get; set; } = "";
		public string CSDefaultFileName { get; set; } = "ZWaveClasses.cs";
		public string CSOutputFileLocation { get; set; }
		public string CHDefaultFileName { get; set; } = "ZW_classcmd.h";
		public string CHOutputFileLocation { get; set; }
		public string CHTemplateFile { get; set; }
		public string CHEncapsulatedCommandIdentifier { get; set; } = "_ENCAPSULATION";
		public string CSGenericDeviceNamePrefix { get; set; } = "GENERIC_TYPE_";
		/// <summary>
		/// CHGenerator strips this from class names to build the _VERSION define names.
		/// </summary>
		public string CSCommandClassPrefix { get; set; } = "COMMAND_CLASS_";
		public string CSCommandClassNamePrefix { get; set; } = "CommandClass";
		public string CSSpecificTypeEnumComment { get; set; } = "specific device types";
		public string CSSpecificTypeEnumNotUsed { get; set; } = "NOT_USED";
		public string CSSpecificTypeEnumNotUsedComment { get; set; } = "Specific device type not used";
		public string CSCommandClassComment { get; set; } = "Command class";
		public string CSCommandClassVersionComment { get; set; } = "Version of the command class";
		public string CSCommandClassVersionConstPostfix { get; set; } = "_VERSION";
		public string CSCommandEnumListComment { get; set; } = "Commands of the command class";

		/// <summary>
		/// A setting missing from the file keeps its current value.
		/// </summary>
		public void LoadOptions()
		{
			string s;
			// Each line seeds s with the current value, lets IniReadValue change it through ref,
			// then stores s back; all seven reads follow this pattern.
			s = FileInitialDirectory; iniFile.IniReadValue(ref s, "File", "InitialDirectory"); FileInitialDirectory = s;
			s = XMLSchemaFile; iniFile.IniReadValue(ref s, "XML", "SchemaFile"); XMLSchemaFile = s;
			s = CSDefaultFileName; iniFile.IniReadValue(ref s, "CSharp", "DefaultFileName"); CSDefaultFileName = s;
			s = CSOutputFileLocation; iniFile.IniReadValue(ref s, "CSharp", "OutputFileLocation"); CSOutputFileLocation = s;
			s = CHDefaultFileName; iniFile.IniReadValue(ref s, "CHeader", "DefaultFileName"); CHDefaultFileName = s;
			s = CHOutputFileLocation; iniFile.IniReadValue(ref s, "CHeader", "OutputFileLocation"); CHOutputFileLocation = s;
			s = CHTemplateFile; iniFile.IniReadValue(ref s, "CHeader", "TemplateFile"); CHTemplateFile = s;
		}

		/// <summary>
		/// Writes the same seven section and key pairs that LoadOptions reads; the remaining
		/// prefix, comment and postfix names and CHEncapsulatedCommandIdentifier are not written.
		/// </summary>
		public void SaveOptions()
		{
			iniFile.IniWriteValue("File", "InitialDirectory", FileInitialDirectory);
			iniFile.IniWriteValue("XML", "SchemaFile", XMLSchemaFile);
			iniFile.IniWriteValue("CSharp", "DefaultFileName", CSDefaultFileName);
			iniFile.IniWriteValue("CSharp", "OutputFileLocation", CSOutputFileLocation);
			iniFile.IniWriteValue("CHeader", "DefaultFileName", CHDefaultFileName);
			iniFile.IniWriteValue("CHeader", "OutputFileLocation", CHOutputFileLocation);
			iniFile.IniWriteValue("CHeader", "TemplateFile", CHTemplateFile);
		}
	}
}
