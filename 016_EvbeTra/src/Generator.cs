using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using EvbeTra;

namespace Pridevex.ZWave.Xml.Application
{
	/// <summary>
	/// Base of the generators that fill a template: lines starting with ## are template comments
	/// and are left out, a line %%NAME%% (NAME one of controlFieldList) is replaced by the block the
	/// generator makes for it, and every other line is copied.
	/// </summary>
	public abstract class Generator
	{
		protected StreamReader sr;
		protected StreamWriter sw;
		protected Options options;
		protected SortedList<string, BasicDevice> basicDeviceList;
		protected SortedList<string, GenericDevice> genericDeviceList;
		protected SortedList<string, CommandClass> commandClassList;
		protected ArrayList controlFieldList;

		public abstract void Generate(string templateFile, string outputFile);

		protected bool LineIsComment(string line)
		{
			return line.TrimStart().StartsWith("##");
		}

		protected bool LineHasControlField(ref string currField, string line)
		{
			string s = line.Trim();
			if (s.Length > 4 && s.StartsWith("%%") && s.EndsWith("%%") && controlFieldList.Contains(s.Substring(2, s.Length - 4)))
			{
				currField = s.Substring(2, s.Length - 4);
				return true;
			}
			return false;
		}

		protected string MakeTabs(int tabLevel)
		{
			return new string('\t', tabLevel);
		}

		/// <summary>
		/// BASIC_SET gives BasicSet; the prefix is cut off first when the name starts with it.
		/// </summary>
		protected string UpperUnderscoreToMixedUpperLower(string name, string prefix)
		{
			if (prefix.Length > 0 && name.StartsWith(prefix))
				name = name.Substring(prefix.Length);
			StringBuilder sb = new StringBuilder();
			foreach (string word in name.Split(new char[] { '_', ' ' }, StringSplitOptions.RemoveEmptyEntries))
				sb.Append(word.Substring(0, 1).ToUpper()).Append(word.Substring(1).ToLower());
			return sb.ToString();
		}

		protected string CutUpperUnderscoreToMixedUpperLower(string name, string prefix, string postfix)
		{
			if (postfix.Length > 0 && name.EndsWith(postfix))
				name = name.Substring(0, name.Length - postfix.Length);
			return UpperUnderscoreToMixedUpperLower(name, prefix);
		}

		/// <summary>
		/// A parameter name as an identifier starting in lower case ("Scene ID" gives sceneId); a
		/// name with no letter is named after the command.
		/// </summary>
		protected string MakeLegalMixCaseIdentifier(string name, string cmdName)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string word in (name ?? "").Split(new char[] { ' ', '_', '-', '.', '/', '(', ')' }, StringSplitOptions.RemoveEmptyEntries))
			{
				foreach (char c in word)
				{
					if (char.IsLetterOrDigit(c))
						sb.Append(sb.Length == 0 ? char.ToLower(c) : c);
				}
				if (word.Length > 1 && sb.Length > 0 && word.ToUpper() == word)
				{
					// An upper-case word such as ID continues as Id.
					int len = word.Length - 1;
					sb.Remove(sb.Length - len, len).Append(word.Substring(1).ToLower());
				}
			}
			if (sb.Length == 0 || !char.IsLetter(sb[0]))
				sb.Insert(0, UpperUnderscoreToMixedUpperLower(cmdName, "").ToLower());
			return sb.ToString();
		}
	}
}
