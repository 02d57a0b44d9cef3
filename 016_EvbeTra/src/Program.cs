/*
 * Runs the program either as the editor window or as a console converter. In console mode the
 * arguments are parsed, and help, invalid arguments or a missing mode end the run early. Otherwise
 * the options are loaded, the source XML is read into three sorted lists plus an XML string, and
 * one generator writes the file named by "o". Exit code 0 means success and 1 means failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using EvbeTra.Utility;
using Pridevex.ZWave.XMLCodeGeneratorLibrary;

namespace EvbeTra
{
	static class Program
	{
		/// <summary>
		/// Without arguments the editor opens; with arguments the source XML is turned into a C
		/// header (/h, from the template in the options) or C# classes (/c) without a window.
		/// </summary>
		[STAThread]
		static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new Form1(Application.ExecutablePath));
				return 0;
			}
			CommandArgs commandArgs = CommandLine.Parse(args);
			if (commandArgs.ArgPairs.ContainsKey("?") || commandArgs.ArgPairs.ContainsKey("help"))
			{
				CommandLine.ShowUsage();
				return 0;
			}
			if (!CommandLine.ValidateArguments(commandArgs))
				return 1;
			// Both h and c may be given; h is tested first below, so then only the header is
			// written.
			if (!commandArgs.ArgPairs.ContainsKey("h") && !commandArgs.ArgPairs.ContainsKey("c"))
			{
				CommandLine.ShowUsage();
				return 1;
			}
			try
			{
				// The ini file sits beside the executable and is named after it in lower case,
				// e.g. Tools\EvbeTra.exe gives Tools\evbetra.ini.
				Options options = new Options(Path.GetDirectoryName(Application.ExecutablePath),
					Path.GetFileNameWithoutExtension(Application.ExecutablePath).ToLower() + ".ini");
				options.LoadOptions();
				SortedList<string, BasicDevice> basicDeviceList = new SortedList<string, BasicDevice>();
				SortedList<string, GenericDevice> genericDeviceList = new SortedList<string, GenericDevice>();
				SortedList<string, CommandClass> commandClassList = new SortedList<string, CommandClass>();
				string outputXml = "";
				// Validation errors go to SystemLogSingleton, which prints them to the console
				// unless Setup has been called. The lists and outputXml are filled through ref.
				if (!XmlFileDocument.ReadXml(true, options.XMLSchemaFile, commandArgs.ArgPairs["s"],
					(sender, e) => SystemLogSingleton.Instance.DoAddLogLine(SystemLogSingleton.Category.Error, SystemLogSingleton.Action.ValidationError, e.Message),
					ref basicDeviceList, ref genericDeviceList, ref commandClassList, ref outputXml))
				{
					Console.WriteLine(" Source XML could not be read - \"" + commandArgs.ArgPairs["s"] + "\".");
					return 1;
				}
				if (commandArgs.ArgPairs.ContainsKey("h"))
				{
					new CHGenerator(options, basicDeviceList, genericDeviceList, commandClassList).Generate(options.CHTemplateFile, commandArgs.ArgPairs["o"]);
				}
				else
				{
					// The C# classes come from the outputXml text, not from the lists.
					File.WriteAllText(commandArgs.ArgPairs["o"], ZWaveXMLCodeGen.GenerateCode(outputXml));
				}
			}
			catch (Exception ex)
			{
				// Any exception from loading options, reading or generating ends here with exit
				// code 1 after its message.
				Console.WriteLine(" " + ex.Message);
				return 1;
			}
			return 0;
		}
	}
}
