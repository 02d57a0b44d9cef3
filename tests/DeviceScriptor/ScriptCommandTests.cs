/*
 * Builds scripts in a MainForm from arithmetic, compare and if commands, then checks the result
 * RunScript reports and the variables it leaves behind. In a command's Value, a quoted word is
 * text, a bare word names a variable and a bare number is a number.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DeviceScriptor;
using Xunit;

namespace Tests.DeviceScriptor
{
	/// <summary>The script commands as the main window makes, runs and saves them.</summary>
	public class ScriptCommandTests : IDisposable
	{
		private readonly MainForm host = new MainForm();

		public void Dispose() { host.Dispose(); }

		/// <summary>
		/// Fills a command's Serialize table from alternating key and value arguments; an odd count
		/// throws when the last key has no value.
		/// </summary>
		private void Add(Type type, params string[] keysAndValues)
		{
			Hashtable table = new Hashtable();
			for (int i = 0; i < keysAndValues.Length; i += 2) table[keysAndValues[i]] = keysAndValues[i + 1];
			host.AddCommand(type).Serialize = table;
		}

		private void Operation(string variable, string operation, string value)
		{
			Add(typeof(CommandArithmeticOperation), "Variable", variable, "Operation", operation, "Value", value);
		}

		private void If(string variable, string operation, string value, string state)
		{
			Add(typeof(CommandIfCondition), "Variable", variable, "Operation", operation, "Value", value, "ScriptState", state, "LogMessage", "hit");
		}

		[Fact]
		public void ArithmeticOnNumbersTextAndVariables()
		{
			host.SetScriptVariable("n", "5");
			host.SetScriptVariable("m", "2");
			host.SetScriptVariable("s", "ab");
			// Trace: n is 5 + 10, then minus m's 2, giving 13; s becomes "ab" + "cd"; m is set to
			// the text x; the compare command then appends m to s, giving "abcdx".
			Operation("n", "+=", "10");
			Operation("n", "-=", "m");
			Operation("s", "+=", "\"cd\"");
			Operation("m", "=", "\"x\"");
			Add(typeof(CommandCompare), "Variable", "s", "Operation", "+=", "Value", "m");
			Assert.Equal("Passed", host.RunScript());
			Assert.Equal(new[] { "13", "x", "abcdx" }, new[] { host.GetScriptVariable("n"), host.GetScriptVariable("m"), host.GetScriptVariable("s") });
		}

		[Theory]
		[InlineData("s", "-=", "\"b\"")]   // no -= on text
		[InlineData("n", "+=", "\"b\"")]   // number and text
		[InlineData("n", "+=", "nothing")] // no such variable
		[InlineData("none", "=", "1")]
		public void ArithmeticErrorsFailTheScript(string variable, string operation, string value)
		{
			host.SetScriptVariable("n", "5");
			host.SetScriptVariable("s", "ab");
			Operation(variable, operation, value);
			Operation("n", "=", "7");
			Assert.Equal("Failed", host.RunScript());
			// The failing first command stops the script, so the later n = 7 never runs and n
			// keeps 5.
			Assert.Equal("5", host.GetScriptVariable("n"));
		}

		[Theory]
		[InlineData("10", ">", "9", true)]      // numbers compare as numbers
		[InlineData("10", "<", "9", false)]
		[InlineData("abc", "Contains", "\"b\"", true)]
		[InlineData("abc", "Does not contain", "\"b\"", false)]
		[InlineData("5", "==", "\"5\"", false)] // a number never equals a quoted literal
		[InlineData("b", ">=", "other", true)]  // text against another variable
		[InlineData("b", "!=", "other", true)]
		[InlineData("4", "<=", "4", true)]
		public void IfSkipsTheNextCommandWhenItHolds(string value, string operation, string compared, bool holds)
		{
			// Under ScriptState Skip, a condition that holds skips the next command and leaves ran
			// at "no". "10" > "9" holds because both are numbers, though as text "10" sorts first.
			// "b" >= other compares against the text "a".
			host.SetScriptVariable("v", value);
			host.SetScriptVariable("other", "a");
			host.SetScriptVariable("ran", "no");
			If("v", operation, compared, "Skip");
			Operation("ran", "=", "\"yes\"");
			Assert.Equal("Passed", host.RunScript());
			Assert.Equal(holds ? "no" : "yes", host.GetScriptVariable("ran"));
		}

		[Theory]
		[InlineData("Continue", "1", "Passed", "yes")]
		[InlineData("Warning-Continue", "1", "Warning", "yes")]
		[InlineData("Fail-Stop", "1", "Failed", "no")]
		[InlineData("Continue", "", "Failed", "no")]          // no value
		[InlineData("Continue", "Contains", "Failed", "no")]  // Contains on numbers
		public void IfStates(string state, string value, string result, string ran)
		{
			host.SetScriptVariable("v", "1");
			host.SetScriptVariable("ran", "no");
			// The "Contains" case becomes a Contains test against 1 on the number in v, and the
			// other cases test v == value. Since v is 1, the condition holds when value is 1:
			// Continue passes and runs the next command, Warning-Continue warns, and Fail-Stop
			// fails and stops.
			If("v", value == "Contains" ? "Contains" : "==", value == "Contains" ? "1" : value, state);
			Operation("ran", "=", "\"yes\"");
			Assert.Equal(result, host.RunScript());
			Assert.Equal(ran, host.GetScriptVariable("ran"));
		}
	}
}
