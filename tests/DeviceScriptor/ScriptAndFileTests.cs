/*
 * Each test drives a new main window. Script commands are added through AddCommand, with their
 * settings given as a Hashtable to Serialize. RunScript returns "Passed" or "Failed", and script
 * variables are set before a run and read after it. One test drives the modal Set dialog with a
 * Windows Forms timer whose ticks run inside that dialog's message loop. Another saves a script,
 * then opens and runs it in a second window.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DeviceScriptor;
using Xunit;

namespace Tests.DeviceScriptor
{
	/// <summary>The VBScript and JScript commands run by the main window, and Save and Open of a script.</summary>
	public class ScriptAndFileTests : IDisposable
	{
		/// <summary>
		/// The body goes inside Sub Main of a module; {0} is the template's only brace pair, so
		/// string.Format fills it without reading the body as a format.
		/// </summary>
		private const string VB = "Imports Intel.DotNetScriptEngine\r\nModule Script\r\n    Sub Main()\r\n{0}\r\n    End Sub\r\nEnd Module";
		private const string JS = "import System;\r\nimport Intel.DotNetScriptEngine;\r\n{0}";
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own window, disposed
		/// in Dispose.
		/// </summary>
		private readonly MainForm host = new MainForm();

		public void Dispose() { host.Dispose(); }

		private CommandInterface Script(Type type, string template, string body, string testCase = null)
		{
			CommandInterface command = host.AddCommand(type);
			command.Serialize = new Hashtable { { "ScriptCode", string.Format(template, body) }, { "DHScriptFile", testCase } };
			return command;
		}

		/// <summary>
		/// Each case starts with n = "1". The compile error, the thrown exception and the write to
		/// ResponseCode fail and leave n at 1. After Abort the script still passes, but its later
		/// SetVariable leaves n at 1.
		/// </summary>
		[Theory]
		[InlineData(typeof(CommandVBScript), VB, "ScriptContext.Host.SetVariable(\"n\", CStr(CInt(ScriptContext.Host.GetVariable(\"n\")) + 1))", "Passed", "2")]
		[InlineData(typeof(CommandJScript), JS, "ScriptContext.Host.SetVariable('n', String(Convert.ToInt32(ScriptContext.Host.GetVariable('n')) * 5));", "Passed", "5")]
		[InlineData(typeof(CommandVBScript), VB, "Dim x As Integer = undefinedName", "Failed", "1")]
		[InlineData(typeof(CommandVBScript), VB, "Throw New System.ApplicationException(\"stop\")", "Failed", "1")]
		[InlineData(typeof(CommandJScript), JS, "ScriptContext.Host.SetVariable('ResponseCode', '1');", "Failed", "1")] // read-only
		[InlineData(typeof(CommandJScript), JS, "ScriptContext.Abort(); ScriptContext.Host.SetVariable('n', '9');", "Passed", "1")]
		public void ScriptCommandsCompileAndRun(Type type, string template, string body, string result, string n)
		{
			host.SetScriptVariable("n", "1");
			Script(type, template, body);
			Assert.Equal(result, host.RunScript());
			Assert.Equal(n, host.GetScriptVariable("n"));
		}

		[Fact]
		public void ScriptSeesItsTestCaseVariables()
		{
			// The Variables element of this test case is where ScriptContext.Env finds greeting.
			string testCase = "<DHTestCase ScriptType=\"VBScript\"><Name>t</Name><Variables><Variable Name=\"greeting\" Type=\"String\">hello</Variable></Variables></DHTestCase>";
			host.SetScriptVariable("n", "");
			Script(typeof(CommandVBScript), VB, "ScriptContext.Host.SetVariable(\"n\", CStr(ScriptContext.Env.GetVariable(\"greeting\")))", testCase);
			Assert.Equal("Passed", host.RunScript());
			Assert.Equal("hello", host.GetScriptVariable("n"));
		}

		private static object Field(object owner, string name)
		{
			// GetField returns null for an unknown name, so a renamed field ends here in a
			// NullReferenceException.
			return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		[Fact]
		public void ATestCaseClearedInTheDialogIsGoneFromTheScript()
		{
			string testCase = "<DHTestCase ScriptType=\"VBScript\"><Name>t</Name></DHTestCase>";
			string notATestCase = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cttc");
			File.WriteAllText(notATestCase, "no test case");
			host.SetScriptVariable("n", "");
			// n becomes "True" only when the script runs with no test environment, that is, after
			// the test case is cleared.
			CommandInterface command = Script(typeof(CommandVBScript), VB, "ScriptContext.Host.SetVariable(\"n\", CStr(ScriptContext.Env Is Nothing))", testCase);
			// In the Set dialog: File, Open of a file that holds no test case, then OK.
			int step = 0;
			// A Windows Forms timer ticks on this thread, so it keeps firing inside the modal
			// loops of the Set dialog and the file dialog.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				Form[] open = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != host).ToArray();
				Form dialog = open.FirstOrDefault(f => f is CommandDotNetScriptForm);
				Form files = open.FirstOrDefault(f => !(f is CommandDotNetScriptForm));
				if (step == 0 && dialog != null)
				{
					step = 1;
					// BeginInvoke lets this tick return before the menu click starts the file
					// dialog's modal loop.
					dialog.BeginInvoke(new MethodInvoker(((MenuItem)Field(dialog, "openMenuItem")).PerformClick));
				}
				else if (step == 1 && files != null)
				{
					step = 2;
					// The path goes into the file name box, which is a TextBox or an editable
					// ComboBox.
					files.Controls.OfType<Control>().First(c => c is TextBox || (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)).Text = notATestCase;
					files.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
				}
				else if (step == 2 && dialog != null && files == null)
				{
					timer.Stop();
					((Button)Field(dialog, "okButton")).PerformClick();
				}
			};
			timer.Start();
			// The Set button handler returns only once the dialog closes, so the timer has clicked
			// OK by then.
			typeof(CommandDotNetScript).GetMethod("SetButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(command, new object[] { null, EventArgs.Empty });
			timer.Dispose();
			File.Delete(notATestCase);
			Assert.Equal("Passed", host.RunScript());
			Assert.Equal("True", host.GetScriptVariable("n"));
		}

		private static int Count<T>(Control parent)
		{
			// Counts controls of type T in the whole tree under parent, not counting the parent
			// itself.
			return parent.Controls.Cast<Control>().Sum(c => (c is T ? 1 : 0) + Count<T>(c));
		}

		[Fact]
		public void SavedScriptOpensWithTheSameCommands()
		{
			string file = Path.GetTempFileName();
			host.SetScriptVariable("n", "1");
			// n goes from 1 to 3 here; the asserted 6 is 3 plus n's own value, added by the next
			// command.
			host.AddCommand(typeof(CommandArithmeticOperation)).Serialize = new Hashtable { { "Variable", "n" }, { "Operation", "+=" }, { "Value", "2" } };
			host.AddCommand(typeof(CommandCompare)).Serialize = new Hashtable { { "Variable", "n" }, { "Operation", "+=" }, { "Value", "n" } };
			host.AddCommand(typeof(CommandIfCondition)).Serialize = new Hashtable { { "Variable", "n" }, { "Operation", "==" }, { "Value", "6" }, { "ScriptState", "Warning-Continue" } };
			host.AddCommand(typeof(CommandInvokeAction)).Serialize = new Hashtable { { "ServiceIdentifier", 1 }, { "ErrorAction", 2 }, { "Args", new Hashtable() } };
			Script(typeof(CommandJScript), JS, "ScriptContext.Host.Log('js');");
			host.SaveScript(file);
			using (MainForm opened = new MainForm())
			{
				opened.OpenScript(file);
				File.Delete(file);
				// Each of the five command types comes back exactly once in the opened window.
				Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { Count<CommandArithmeticOperation>(opened), Count<CommandCompare>(opened), Count<CommandIfCondition>(opened), Count<CommandInvokeAction>(opened), Count<CommandJScript>(opened) });
				Assert.Equal("Failed", opened.RunScript()); // warning from IF, then the empty service slot halts
				Assert.Equal("6", opened.GetScriptVariable("n"));
			}
		}
	}
}
