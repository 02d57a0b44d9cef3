/*
 * Drives the Invoke Action command from start to finish. Each test loads the device described by
 * BinaryLight.xml into a new MainForm, fills the command's dialog row by row and adds the command
 * with the dialog's settings. It then runs the script and reads the result, the script variables
 * and the value the device holds. Dispose closes both the window and the device after every test.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DeviceScriptor;
using UPnPDeviceStandIn;
using Xunit;

namespace Tests.DeviceScriptor
{
	/// <summary>Invoke Action commands, set up in their dialog, run against the stand-in device.</summary>
	public class InvokeActionTests : IDisposable
	{
		private readonly StandInDevice device = new StandInDevice(Path.Combine(Path.GetDirectoryName(typeof(InvokeActionTests).Assembly.Location), "..", "..", "stubs", "UPnPDevice", "Sample", "BinaryLight.xml"), 0);
		private readonly MainForm host = new MainForm();

		public InvokeActionTests() { host.LoadDevice(device.DescriptionURL); }

		public void Dispose() { host.Dispose(); device.Dispose(); }

		/// <summary>
		/// Searches the control tree depth first for the first row of type T whose UPnPArgument
		/// name matches, and returns null when no row matches.
		/// </summary>
		private static T Row<T>(Control parent, string argument) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				string name = c is CommandInvokeActionInArg ? ((CommandInvokeActionInArg)c).UPnPArgument.Name : c is CommandInvokeActionOutArg ? ((CommandInvokeActionOutArg)c).UPnPArgument.Name : null;
				if (c is T && name == argument) return (T)c;
				T inner = Row<T>(c, argument);
				if (inner != null) return inner;
			}
			return null;
		}

		/// <summary>Adds an Invoke Action command whose dialog was set up by <paramref name="setUp"/>.</summary>
		private void Invoke(string action, int errorAction, Action<CommandInvokeActionForm> setUp)
		{
			// The dialog gets its service slot, error action and action name before setUp edits
			// its rows; its Serialize table, read back after setUp, becomes the new command's
			// settings.
			using (CommandInvokeActionForm form = new CommandInvokeActionForm(host))
			{
				form.Serialize = new Hashtable { { "ServiceIdentifier", 0 }, { "ErrorAction", errorAction }, { "ActionName", action } };
				setUp(form);
				host.AddCommand(typeof(CommandInvokeAction)).Serialize = form.Serialize;
			}
		}

		private void SetLevel(string mode, int errorAction)
		{
			// Level is read from the variable "level" (InvokeAction 1) and Mode is sent as the
			// given value. NewLevel is stored into the variable "stored", as the first test shows
			// with 42 landing in both the device and that variable.
			Invoke("SetLevel", errorAction, form =>
			{
				CommandInvokeActionInArg level = Row<CommandInvokeActionInArg>(form, "Level");
				level.InvokeAction = 1;
				level.InvokeVariable = "level";
				Row<CommandInvokeActionInArg>(form, "Mode").InvokeValue = mode;
				CommandInvokeActionOutArg newLevel = Row<CommandInvokeActionOutArg>(form, "NewLevel");
				newLevel.InvokeAction = 1;
				newLevel.InvokeValue = "stored";
			});
		}

		[Fact]
		public void InArgumentsFromValuesAndVariablesOutArgumentsStoredAndChecked()
		{
			host.SetScriptVariable("level", "42");
			host.SetScriptVariable("stored", "");
			SetLevel("Fade", 2);
			Invoke("GetTarget", 1, form => Row<CommandInvokeActionOutArg>(form, "RetTargetValue").InvokeValue = "True");
			Assert.Equal("Warning", host.RunScript());
			Assert.Equal("42", device.GetValue("Level"));
			Assert.Equal("42", host.GetScriptVariable("stored"));
			// The run leaves the response code of the last action in the ResponseCode variable,
			// "0" here.
			Assert.Equal("0", host.GetScriptVariable("ResponseCode"));
		}

		/// <summary>
		/// Maps ErrorAction to the script result when the device refuses an unknown Mode; the valid
		/// "Jump" passes even under ErrorAction 2, which fails the script on a fault.
		/// </summary>
		[Theory]
		[InlineData("Bogus", 1, "Warning")] // SOAP fault
		[InlineData("Bogus", 2, "Failed")]
		[InlineData("Bogus", 0, "Warning")] // a fault always warns at least
		[InlineData("Jump", 2, "Passed")]
		public void ErrorActionOnFault(string mode, int errorAction, string result)
		{
			host.SetScriptVariable("level", "7");
			host.SetScriptVariable("stored", "");
			SetLevel(mode, errorAction);
			Assert.Equal(result, host.RunScript());
		}

		[Fact]
		public void SavedArgumentsRunAfterOpen()
		{
			string file = Path.GetTempFileName();
			host.SetScriptVariable("level", "31");
			host.SetScriptVariable("stored", "");
			SetLevel("Jump", 2);
			host.SaveScript(file);
			using (MainForm opened = new MainForm())
			{
				// The opened window never sets "level", so the 31 it sends and stores comes from
				// the saved script file, which is deleted before the run.
				opened.OpenScript(file);
				File.Delete(file);
				Assert.Equal("Passed", opened.RunScript());
				Assert.Equal("31", opened.GetScriptVariable("stored"));
			}
		}

		[Fact]
		public void EmptyServiceSlotHaltsTheScript()
		{
			// An empty service slot 3 fails the script even with ErrorAction 0, where a SOAP fault
			// only warns.
			host.AddCommand(typeof(CommandInvokeAction)).Serialize = new Hashtable { { "ServiceIdentifier", 3 }, { "ErrorAction", 0 } };
			Assert.Equal("Failed", host.RunScript());
		}

		[Fact]
		public void TestCaseImportKeepsTheAction()
		{
			MSScriptTestCase test = new MSScriptTestCase { ActionName = "SetLevel" };
			test.InArgList.Add(new MSScriptTestCase.ArgInfo("Level", "9"));
			test.InArgList.Add(new MSScriptTestCase.ArgInfo("Mode", "Jump"));
			CommandInvokeAction command = (CommandInvokeAction)host.AddCommand(typeof(CommandInvokeAction));
			// Importing a test case's action name and in-argument values must give a command that
			// runs and sets Level to 9.
			command.SerializeMSScriptCommand(host, test, 0);
			Assert.Equal("SetLevel", command.Serialize["ActionName"]);
			Assert.Equal("Passed", host.RunScript());
			Assert.Equal("9", device.GetValue("Level"));
		}
	}
}
