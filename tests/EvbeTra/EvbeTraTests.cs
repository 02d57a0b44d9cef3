/*
 * Checks the EvbeTra definitions tool in three ways: its command line run as a separate mono
 * process, its XML model and payload decoder called directly, and its Form1 editor driven through
 * private menu handlers. Every test uses one small definitions document. The editor tests open it
 * from a temporary file, edit it through the menus, save it and inspect the file as text or XML.
 * Run and Select are the two helpers that reach into the editor: Run fires a handler and answers
 * its dialog, and Select picks the tree node for a model item so the next handler acts on it.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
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
        /// <summary>
        /// One basic device, one generic device with one specific device, and command class 0x20,
        /// whose BASIC_SET has four parameters. These are Value with OFF/ON flags, Level with a
        /// HIGH flag, the bit-packed Props with Size in mask 0x07 and Scale in mask 0x18 shifted by
        /// 3, and a variant group holding a WORD named W.
        /// </summary>
        private const string Definitions = @"<?xml version=""1.0"" encoding=""utf-8""?>
<zw_classes>
  <bas_dev key=""0x02"" name=""BASIC_TYPE_STATIC_CONTROLLER"" help=""Basic Type Static Controller"" read_only=""False"" comment="""" />
  <gen_dev key=""0x10"" name=""GENERIC_TYPE_SWITCH_BINARY"" help=""Binary Switch"" read_only=""true"" comment="""">
    <spec_dev key=""0x01"" name=""SPECIFIC_TYPE_POWER_SWITCH_BINARY"" help=""Specific Type Power Switch Binary"" comment="""" />
  </gen_dev>
  <cmd_class key=""0x20"" version=""1"" name=""COMMAND_CLASS_BASIC"" help=""Basic"" read_only=""False"" comment="""">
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
            // Each run gets its own folder; -s and -o are relative names resolved there through
            // WorkingDirectory, so the output file is read back from that folder.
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
                // Standard output is read to the end before waiting, so a full pipe cannot block
                // the child; that text becomes the failure message when the exit code is not zero.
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
            // The generated source must compile on its own, in memory, against System, System.Data
            // and System.Xml; the first compiler error is shown if it does not.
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
            // Define values come from the definitions: VALUE_ON takes the ON flag's mask 0xFF, and
            // PROPS_SCALE_C is 0x02 because C is the third Scale value, counted from zero.
            Assert.Matches(@"#define BASIC_SET_VALUE_ON\s+0xFF", header);
            Assert.Matches(@"#define BASIC_SET_PROPS_SCALE_C\s+0x02", header);
            Assert.Contains("} ZW_BASIC_SET_FRAME;", header);
            Assert.Contains("#endif", header);
            // No %% marker may remain in the written header.
            Assert.DoesNotContain("%%", header);
        }

        [Fact]
        public void PayloadValuesSplitsAPayloadByTheDefinition()
        {
            // The definitions are read straight into the model with XmlSerializer, without the
            // editor.
            XmlCommandClasses classes = (XmlCommandClasses)new XmlSerializer(typeof(XmlCommandClasses)).Deserialize(new StringReader(Definitions));
            ZwCmdClass cmdClass = classes.CmdClasses.FindByKey(0x20);
            // Payload trace: 0xFF is Value's ON flag and 0x63 is Level's HIGH flag. 0x12 is Props,
            // whose Size is 0x12 & 0x07 = 2 and whose Scale is (0x12 & 0x18) >> 3 = 2, the third
            // name, C. The last two bytes, 0xAB and 0xCD, go to the variant group's W.
            PayloadValues values = new PayloadValues(cmdClass, cmdClass.Commands.FindByKey(0x01), new byte[] { 0xFF, 0x63, 0x12, 0xAB, 0xCD });
            List<string> lines = new List<string>();
            foreach (ParameterValue value in values.ParametersValues)
                lines.AddRange(value.ToStringArray());
            // "True" and "true" both switch the named values on.
            Assert.Equal(new[] { "Value: ON", "Level: HIGH", "Props: 12", "Size: 02", "Scale: C" }, lines);
            Assert.Equal(new[] { "W: AB CD" }, values.ParametersValues[3].InnerParameterValues[0].ToStringArray());
        }

        /// <summary>
        /// The editor as its user starts it, with the made definitions opened through File, Open.
        /// </summary>
        private static Form1 OpenEditor(string file)
        {
            File.WriteAllText(file, Definitions);
            Form1 form = new Form1(typeof(Form1).Assembly.Location);
            form.Show();
            Run(form, "openToolStripMenuItem_Click", file, "Open");
            return form;
        }

        /// <summary>
        /// Runs a menu handler of the editor; the dialog it brings up gets the text in its first
        /// edit box (when given) and the named button pressed; with no button named it is closed.
        /// </summary>
        private static void Run(Form1 form, string handler, string text, string button)
        {
            // A Windows Forms timer ticks on the UI thread, so its tick can run while a dialog
            // shown by the handler keeps messages flowing and the handler is still waiting.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // OpenForms is copied first because pressing a button or closing a dialog changes
                // that collection during the loop.
                foreach (Form dialog in new System.Collections.ArrayList(Application.OpenForms))
                {
                    if (dialog == form || !dialog.Visible)
                        continue;
                    // Stopping at the first visible dialog means one Run answers one dialog; no
                    // later tick fires.
                    timer.Stop();
                    foreach (Control c in dialog.Controls)
                    {
                        // Only the dialog's top-level controls are scanned. The first text box or
                        // editable drop-down (exactly ComboBox, not a subclass) takes the text,
                        // and clearing text keeps any later box from getting it.
                        if (text != null && (c is TextBox || (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)))
                        {
                            c.Text = text;
                            text = null;
                        }
                    }
                    foreach (Control c in dialog.Controls)
                    {
                        // Button captions are compared with their & mnemonic markers removed, so
                        // "&Yes" matches "Yes".
                        if (c is Button && c.Text.Replace("&", "") == button)
                            ((Button)c).PerformClick();
                    }
                    if (button == null)
                        dialog.Close();
                }
            };
            timer.Start();
            // The private handler is called by reflection with a null sender and returns once its
            // dialog is answered; the timer is then disposed whether or not it fired.
            typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            timer.Dispose();
        }

        private static void Select(Form1 form, ZWClass item)
        {
            // The tree is a private field. Its nodes are walked breadth first by appending
            // children to the list being iterated, and the node whose Tag is the very same item
            // object becomes selected.
            TreeView tree = (TreeView)typeof(Form1).GetField("tree", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            List<TreeNode> nodes = new List<TreeNode>();
            foreach (TreeNode root in tree.Nodes)
                nodes.Add(root);
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Tag == item)
                    tree.SelectedNode = nodes[i];
                foreach (TreeNode child in nodes[i].Nodes)
                    nodes.Add(child);
            }
        }

        [Fact]
        public void RemovedItemsStayRemovedAfterASecondSave()
        {
            string file = Path.GetTempFileName();
            using (Form1 form = OpenEditor(file))
            {
                // Removes the specific device and then BASIC_SET's first parameter, Value, each
                // confirmed with Yes.
                Select(form, form.genericDeviceList.Values[0].SpecificDeviceList.Values[0]);
                Run(form, "removeToolStripMenuItem_Click", null, "Yes");
                Select(form, form.commandClassList.Values[0].CommandList.Values[0].ParamList[0]);
                Run(form, "removeToolStripMenuItem_Click", null, "Yes");
                // An edit that keeps the help keeps the name; a new help keeps the type's prefix.
                Select(form, form.commandClassList.Values[0]);
                Run(form, "editItemToolStripMenuItem_Click", null, "Ok");
                Select(form, form.genericDeviceList.Values[0]);
                // The generic device gets the help "Switch Two", which the assertions expect to
                // rename it GENERIC_TYPE_SWITCH_TWO.
                Run(form, "editItemToolStripMenuItem_Click", "Switch Two", "Ok");
                Run(form, "saveToolStripMenuItem_Click", null, null);
                // A second save over the first must not bring the removed items back.
                Run(form, "saveToolStripMenuItem_Click", null, null);
            }
            string saved = File.ReadAllText(file);
            File.Delete(file);
            Assert.DoesNotContain("SPECIFIC_TYPE_POWER_SWITCH_BINARY", saved);
            Assert.DoesNotContain("name=\"Value\"", saved);
            Assert.Contains("name=\"Level\"", saved);
            Assert.Contains("name=\"COMMAND_CLASS_BASIC\" help=\"Basic\"", saved);
            Assert.Contains("name=\"GENERIC_TYPE_SWITCH_TWO\" help=\"Switch Two\"", saved);
        }

        [Fact]
        public void SaveAfterAFailedOpenLeavesTheFileAlone()
        {
            string file = Path.GetTempFileName();
            // A truncated document that cannot be opened; saving afterwards must leave these exact
            // bytes in place.
            File.WriteAllText(file, "<zw_classes><bas_dev");
            using (Form1 form = new Form1(typeof(Form1).Assembly.Location))
            {
                form.Show();
                Run(form, "openToolStripMenuItem_Click", file, "Open");
                Run(form, "saveToolStripMenuItem_Click", null, null);
            }
            string saved = File.ReadAllText(file);
            File.Delete(file);
            Assert.Equal("<zw_classes><bas_dev", saved);
        }

        [Fact]
        public void NewVariantGroupIsNamedThroughEditAndItsRemovalRenumbers()
        {
            string file = Path.GetTempFileName();
            using (Form1 form = OpenEditor(file))
            {
                Command set = form.commandClassList.Values[0].CommandList.Values[0];
                Select(form, set);
                // Yes in the add dialog puts a new variant group first in BASIC_SET with key 0x00;
                // the Edit step then names it Meters.
                Run(form, "addToolStripMenuItem_Click", null, "Yes");
                Select(form, set.ParamList[0]);
                Run(form, "editItemToolStripMenuItem_Click", "Meters", "Ok");
                Run(form, "saveToolStripMenuItem_Click", null, null);
                Assert.Contains("<variant_group key=\"0x00\" name=\"Meters\"", File.ReadAllText(file));
                Select(form, set.ParamList[0]);
                Run(form, "removeToolStripMenuItem_Click", null, "Yes");
                Run(form, "saveToolStripMenuItem_Click", null, null);
            }
            XmlDocument saved = new XmlDocument();
            saved.Load(file);
            File.Delete(file);
            List<string> keys = new List<string>();
            foreach (XmlNode item in saved.SelectSingleNode("//cmd[@name='BASIC_SET']").ChildNodes)
                keys.Add(item.Attributes["key"].Value);
            // After the new group is removed, the remaining children are renumbered from 0x00 with
            // no gap.
            Assert.Equal(new[] { "0x00", "0x01", "0x02", "0x03" }, keys);
        }

        [Fact]
        public void CommandLineParseAndValidate()
        {
            // A switch followed by another switch is "true"; one at the end has no value.
            CommandArgs args = CommandLine.Parse(new[] { "/h", "-s=zw.xml", "/o", "out.h", "/c" });
            // -s=zw.xml carries its value after the equals sign, and /o takes the next argument;
            // both / and - mark switches.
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
            // A "0x" prefix reads as hex and anything else as decimal, so 0x1F and 31 are both 31;
            // text that is neither gives 0.
            Assert.Equal(31, ZWClass.ConvertHexOrDec("0x1F"));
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
            // OrderParams sorts by Key, renumbers from zero and returns true when anything
            // changed: b (2) and a (5) become b at 0 and a at 1.
            Assert.True(cmd.OrderParams());
            Assert.Equal(new[] { "b", "a" }, new[] { cmd.ParamList[0].Name, cmd.ParamList[1].Name });
            Assert.Equal(1, a.Key);

            Param c = new Param(cmd) { Key = 1, name = "c" };
            // AddParam places c at its key 1 and shifts a to 2.
            cmd.AddParam(c);
            Assert.Equal(new[] { "b", "c", "a" }, new[] { cmd.ParamList[0].Name, cmd.ParamList[1].Name, cmd.ParamList[2].Name });
            Assert.Equal(2, a.Key);

            // Moving a with false takes it one place up, back to key 1; the list is then already
            // in order, so OrderParams returns false.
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
