using System;
using System.Text;
using System.Xml;

namespace EvbeTra
{
	/// <summary>
	/// Base of every item of the definitions (devices, command classes, commands, parameters and
	/// their fields): key, names, read-only and changed state, and the texts shown in the tree and
	/// the editor.
	/// </summary>
	public class ZWClass
	{
		public enum ClassType
		{
			Undefined,
			BasicDevice,
			GenericDevice,
			SpecificDevice,
			CommandClass,
			Command,
			Param,
			ParamField,
			VariantGroup
		}

		public ZWClass parent;
		public ClassType classType;
		public int key;
		public string name = "";
		public string help = "";
		public string comment = "";
		public bool readOnly;
		public bool changed;
		public bool inEdit;
		/// <summary>
		/// The element the item was read from, written back as it was while nothing changed.
		/// </summary>
		public XmlNode orgXmlText;
		public bool hasOrgXmlText;

		/// <summary>
		/// "0x1F" and "0X1F" are read as hex, anything else as decimal; text that is no number
		/// gives 0.
		/// </summary>
		public static int ConvertHexOrDec(string value)
		{
			int result = 0;
			string s = (value ?? "").Trim();
			if (s.StartsWith("0x") || s.StartsWith("0X"))
			{
				int.TryParse(s.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out result);
			}
			else
			{
				int.TryParse(s, out result);
			}
			return result;
		}

		/// <summary>
		/// "true" in any case, or a non-zero number, is true.
		/// </summary>
		public static bool ConvertBoolean(string value)
		{
			string s = (value ?? "").Trim().ToLower();
			return s == "true" || (s.Length > 0 && s != "false" && ConvertHexOrDec(s) != 0);
		}

		/// <summary>
		/// BASIC_TYPE_CONTROLLER gives "Basic Type Controller".
		/// </summary>
		public string HelpFromName(string name)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string word in (name ?? "").Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (sb.Length > 0)
					sb.Append(' ');
				sb.Append(word.Substring(0, 1).ToUpper()).Append(word.Substring(1).ToLower());
			}
			return sb.ToString();
		}

		/// <summary>
		/// "Basic Type Controller" gives BASIC_TYPE_CONTROLLER: letters and digits are kept in
		/// upper case, every other run of characters becomes one underscore.
		/// </summary>
		public string NameFromHelp(string help)
		{
			return DefineName(help);
		}

		/// <summary>
		/// Text as a C define name, as NameFromHelp makes it (the generators name their defines so).
		/// </summary>
		public static string DefineName(string text)
		{
			StringBuilder sb = new StringBuilder();
			bool sep = false;
			foreach (char c in text ?? "")
			{
				if (char.IsLetterOrDigit(c))
				{
					if (sep && sb.Length > 0)
						sb.Append('_');
					sb.Append(char.ToUpper(c));
					sep = false;
				}
				else
				{
					sep = true;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// The tree shows the help text, or the name where there is none (parameters).
		/// </summary>
		public virtual string GetTreeText()
		{
			return string.IsNullOrEmpty(help) ? name : help;
		}

		public virtual string GetEditorText()
		{
			return "";
		}

		public virtual int GetImageIndex()
		{
			return 0;
		}

		public virtual bool HasChanged()
		{
			return changed;
		}

		public virtual void ResetChanged()
		{
			changed = false;
		}

		public virtual void SetChangedAll()
		{
			changed = true;
		}

		/// <summary>
		/// Items below a device or command class take their read-only state from it.
		/// </summary>
		public virtual bool IsReadOnly()
		{
			return parent != null ? parent.IsReadOnly() : readOnly;
		}

		public void SetChanged()
		{
			changed = true;
		}

		public ZWClass Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		public ClassType TypeOfClass
		{
			get { return classType; }
		}

		public int Key
		{
			get { return key; }
			set { key = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Help
		{
			get { return help; }
			set { help = value; }
		}

		public string Comment
		{
			get { return comment; }
			set { comment = value; }
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}

		public bool InEdit
		{
			get { return inEdit; }
			set { inEdit = value; }
		}
	}
}
