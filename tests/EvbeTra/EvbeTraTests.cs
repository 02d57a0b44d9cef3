using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using EvbeTra;
using EvbeTra.Utility;
using Microsoft.CSharp;
using Pridevex.ZWave.XMLCodeGeneratorLibrary;
using Pridevex.ZWave.XMLCodeGeneratorLibrary.Model;
using Xunit;

namespace Tests.EvbeTra
{
    public class EvbeTraTests
    {
        private const string Definitions = @"<?xml version=""1.0"" encoding=""utf-8""?>
<zw_classes>
  <bas_dev key=""0x02"" name=""BASIC_TYPE_STATIC_CONTROLLER"" help=""Basic Type Static Controller"" read_only=""False"" comment="""" />
  <gen_dev key=""0x10"" name=""GENERIC_TYPE_SWITCH_BINARY"" help=""Generic Type Switch Binary"" read_only=""true"" comment="""">
    <spec_dev key=""0x01"" name=""SPECIFIC_TYPE_POWER_SWITCH_BINARY"" help=""Specific Type Power Switch Binary"" comment="""" />
  </gen_dev>
  <cmd_class key=""0x20"" version=""1"" name=""COMMAND_CLASS_BASIC"" help=""Command Class Basic"" read_only=""False"" comment="""">
    <cmd key=""0x01"" name=""BASIC_SET"" help=""Basic Set"" comment="""">
      <param key=""0x00"" name=""Value"" type=""BYTE"" typehashcode=""0x01"" comment="""">
        <valueattrib key=""0x00"" hasdefines=""True"" showhex=""False"" />
        <bitflag key=""0x01"" flagname=""OFF"" flagmask=""0x00"" />
        <bitflag key=""0x02"" flagname=""ON"" flagmask=""0xFF"" />
      </param>
      <param key=""0x01"" name=""Level"" type=""BYTE"" typehashcode=""0x01"" comment="""">
        <valueattrib key=""0x00"" hasdefines=""true"" showhex=""true"" />
        <bitflag key=""0x01"" flagname=""HIGH"" flagmask=""0x63"" />
      </param>
      <param key=""0x02"" name=""Props"" type=""STRUCT_BYTE"" typehashcode=""0x07"" comment="""">
        <bitfield key=""0x00"" fieldname=""Size"" fieldmask=""0x07"" shifter=""0"" />
        <fieldenum key=""0x01"" fieldname=""Scale"" fieldmask=""0x18"" shifter=""3"">
          <fieldenum value=""A"" /><fieldenum value=""B"" /><fieldenum value=""C"" /><fieldenum value=""D"" />
        </fieldenum>
      </param>
      <variant_group key=""0x03"" name=""Group"" variantKey=""0x00"" paramOffs=""0x00"" sizemask=""0xFF"" sizeoffs=""0x00"" typehashcode=""0x0D"" comment="""">
        <param key=""0x00"" name=""W"" type=""WORD"" typehashcode=""0x02"" comment=""""><word key=""0x00"" hasdefines=""False"" showhex=""True"" /></param>
      </variant_group>
    </cmd>
  </cmd_class>
</zw_classes>";

        /// <summary>
        /// Runs bin/EvbeTra.exe with the arguments on a made definitions file; returns the output
        /// file's text.
        /// </summary>
        private static string RunCommandLine(string switchArg, string outputName)
        {
            string dir = Path.Combine(Path.GetTempPath(), "evbetra-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "zw.xml"), Definitions);
            string exe = Path.Combine(Path.GetDirectoryName(typeof(EvbeTraTests).Assembly.Location), "..", "EvbeTra.exe");
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" -s=zw.xml -o=" + outputName + " " + switchArg);
            psi.WorkingDirectory = dir;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                string console = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(60000));
                Assert.True(p.ExitCode == 0, console);
            }
            return File.ReadAllText(Path.Combine(dir, outputName));
        }

        [Fact]
        public void CommandLineCWritesCSharpThatCompiles()
        {
            string code = RunCommandLine("-c", "ZWaveClasses.cs");
            CompilerParameters cp = new CompilerParameters(new[] { "System.dll", "System.Data.dll", "System.Xml.dll" });
            cp.GenerateInMemory = true;
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(cp, code);
            Assert.False(results.Errors.HasErrors, results.Errors.Count > 0 ? results.Errors[0].ToString() : "");
            Type basic = results.CompiledAssembly.GetType("Pridevex.ZWave.CommandClasses");
            Assert.NotNull(basic);
            Assert.Contains("SPECIFIC_TYPE_POWER_SWITCH_BINARY", code);
        }

        [Fact]
        public void CommandLineHWritesDefinesAndFramesFromTheTemplate()
        {
            string header = RunCommandLine("-h", "zw.h");
            Assert.Matches(@"#define BASIC_TYPE_STATIC_CONTROLLER\s+0x02", header);
            Assert.Matches(@"#define SPECIFIC_TYPE_POWER_SWITCH_BINARY\s+0x01", header);
            Assert.Matches(@"#define COMMAND_CLASS_BASIC\s+0x20", header);
            Assert.Matches(@"#define BASIC_SET\s+0x01", header);
            Assert.Matches(@"#define BASIC_SET_VALUE_ON\s+0xFF", header);
            Assert.Matches(@"#define BASIC_SET_PROPS_SCALE_C\s+0x02", header);
            Assert.Contains("} ZW_BASIC_SET_FRAME;", header);
            Assert.Contains("#endif", header);
            Assert.DoesNotContain("%%", header);
        }

        [Fact]
        public void PayloadValuesSplitsAPayloadByTheDefinition()
        {
            XmlCommandClasses classes = (XmlCommandClasses)new XmlSerializer(typeof(XmlCommandClasses)).Deserialize(new StringReader(Definitions));
            ZwCmdClass cmdClass = classes.CmdClasses.FindByKey(0x20);
            PayloadValues values = new PayloadValues(cmdClass, cmdClass.Commands.FindByKey(0x01), new byte[] { 0xFF, 0x63, 0x12, 0xAB, 0xCD });
            List<string> lines = new List<string>();
            foreach (ParameterValue value in values.ParametersValues)
                lines.AddRange(value.ToStringArray());
            // "True" and "true" both switch the named values on.
            Assert.Equal(new[] { "Value: ON", "Level: HIGH", "Props: 12", "Size: 02", "Scale: C" }, lines);
            Assert.Equal(new[] { "W: AB CD" }, values.ParametersValues[3].InnerParameterValues[0].ToStringArray());
        }

        [Fact]
        public void OpenedDefinitionsSaveAndReopenUnchanged()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, Definitions);
            SortedList<string, BasicDevice> bas = new SortedList<string, BasicDevice>();
            SortedList<string, GenericDevice> gen = new SortedList<string, GenericDevice>();
            SortedList<string, CommandClass> cls = new SortedList<string, CommandClass>();
            string xml = "";
            Assert.True(XmlFileDocument.ReadXml(true, "", file, null, ref bas, ref gen, ref cls, ref xml));
            string first = cls.Values[0].CommandList.Values[0].GetEditorText();

            // Everything is rebuilt from the fields, not written back from the read text.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer0 = XmlWriter.Create(file, settings))
            {
                XmlWriter writer = writer0;
                writer.WriteStartElement("zw_classes");
                foreach (BasicDevice d in bas.Values) { d.SetChangedAll(); d.WriteXML(ref writer); }
                foreach (GenericDevice d in gen.Values) { d.SetChangedAll(); d.WriteXML(ref writer); }
                foreach (CommandClass c in cls.Values) { c.SetChangedAll(); c.WriteXML(ref writer); }
                writer.WriteEndElement();
            }
            Assert.True(XmlFileDocument.ReadXml(true, "", file, null, ref bas, ref gen, ref cls, ref xml));
            Assert.Equal(first, cls.Values[0].CommandList.Values[0].GetEditorText());
            Assert.True(gen.Values[0].ReadOnly);
            Assert.Equal("Specific Type Power Switch Binary", gen.Values[0].SpecificDeviceList.Values[0].GetTreeText());
            Param props = (Param)cls.Values[0].CommandList.Values[0].ParamList[2];
            Assert.Equal(new object[] { "A", "B", "C", "D" }, ((ParamField)props.FieldList[1]).FieldenumList.ToArray());
            Assert.Single(((VariantGroup)cls.Values[0].CommandList.Values[0].ParamList[3]).ParamList);
            File.Delete(file);
        }

        [Fact]
        public void CommandLineParseAndValidate()
        {
            // A switch followed by another switch is "true"; one at the end has no value.
            CommandArgs args = CommandLine.Parse(new[] { "/h", "-s=zw.xml", "/o", "out.h", "/c" });
            Assert.Equal("zw.xml", args.ArgPairs["s"]);
            Assert.Equal("out.h", args.ArgPairs["o"]);
            Assert.Equal("true", args.ArgPairs["h"]);
            Assert.Null(args.ArgPairs["c"]);
            Assert.True(CommandLine.ValidateArguments(args));
            // A missing output and an unknown switch are refused (and the usage is printed).
            Assert.False(CommandLine.ValidateArguments(CommandLine.Parse(new[] { "/s", "zw.xml", "/c" })));
            Assert.False(CommandLine.ValidateArguments(CommandLine.Parse(new[] { "/s", "a", "/o", "b", "/x" })));
        }

        [Fact]
        public void ConvertHexOrDecReadsBothBases()
        {
            Assert.Equal(31, ZWClass.ConvertHexOrDec("0x1F"));
            Assert.Equal(31, ZWClass.ConvertHexOrDec("0X1f"));
            Assert.Equal(31, ZWClass.ConvertHexOrDec("31"));
            Assert.Equal(0, ZWClass.ConvertHexOrDec("nothing"));
            Assert.True(ZWClass.ConvertBoolean("True"));
            Assert.False(ZWClass.ConvertBoolean("false"));
        }

        [Fact]
        public void ParametersKeepTheirKeysInOrder()
        {
            Command cmd = new Command(new CommandClass());
            Param a = new Param(cmd) { Key = 5, name = "a" };
            Param b = new Param(cmd) { Key = 2, name = "b" };
            cmd.ParamList.Add(a);
            cmd.ParamList.Add(b);
            Assert.True(cmd.OrderParams());
            Assert.Equal(new[] { "b", "a" }, new[] { cmd.ParamList[0].Name, cmd.ParamList[1].Name });
            Assert.Equal(1, a.Key);

            Param c = new Param(cmd) { Key = 1, name = "c" };
            cmd.AddParam(c);
            Assert.Equal(new[] { "b", "c", "a" }, new[] { cmd.ParamList[0].Name, cmd.ParamList[1].Name, cmd.ParamList[2].Name });
            Assert.Equal(2, a.Key);

            cmd.MoveParameter(a, false);
            Assert.Equal(1, a.Key);
            Assert.False(cmd.OrderParams());
            // The parameter taking the free bits of a fragmented command byte stays first.
            b.cmdMask = 0x0F;
            Assert.False(cmd.CanMoveUpParameter(a));
            Assert.False(cmd.CanMoveDownParameter(b));
        }
    }
}
