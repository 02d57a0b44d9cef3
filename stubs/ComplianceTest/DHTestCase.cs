// Stand-in for the ComplianceTest library (not in the repository): a script test case with its name,
// description, script type, script code, assembly references and variables, read from and written to
// one XML format of its own (.cttc):
// <DHTestCase ScriptType="VBScript"><Name/><Description/><Script/><References><Reference/></References>
// <Variables><Variable Name="n" Type="String">text</Variable><Variable Name="l" Type="ArrayList"><Item/></Variable></Variables></DHTestCase>
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Intel.DotNetScriptEngine;

namespace ComplianceTest
{
	/// <summary>A variable of a test case; its value is a string or an ArrayList of strings.</summary>
	public class TestCaseVariable
	{
		public string m_Name;
		public object m_OriginalValue;
		public object m_CurrentValue;

		public void Set(string name, object value)
		{
			m_Name = name;
			m_OriginalValue = value;
			m_CurrentValue = value;
		}
	}

	/// <summary>A test case; as the script's environment it gives the scripts its variables.</summary>
	public class DHTestCase : IScriptEnv
	{
		public string m_ScriptType;
		public string m_Name;
		public string m_Description;
		public string m_Script;
		public ArrayList m_Variables = new ArrayList();
		public ArrayList m_References = new ArrayList();
		/// <summary>The program that runs the test case's script.</summary>
		public object Host;

		public ArrayList GetReference() { return m_References; }

		public IScriptEnv getIScriptEnv() { return this; }

		public object GetVariable(string name)
		{
			foreach (TestCaseVariable v in m_Variables)
				if (v.m_Name == name) return v.m_CurrentValue;
			return null;
		}

		public void SetVariable(string name, object value)
		{
			foreach (TestCaseVariable v in m_Variables)
				if (v.m_Name == name) { v.m_CurrentValue = value; return; }
			TestCaseVariable added = new TestCaseVariable();
			added.Set(name, value);
			m_Variables.Add(added);
		}
	}

	public class DHTestCaseReader
	{
		/// <summary>Reads a test case from its XML text; null when the text is no test case.</summary>
		public DHTestCase LoadXml(string xml)
		{
			XmlDocument doc = new XmlDocument();
			try { doc.LoadXml(xml); }
			catch (XmlException) { return null; }
			XmlElement root = doc.DocumentElement;
			if (root.Name != "DHTestCase") return null;
			DHTestCase test = new DHTestCase();
			test.m_ScriptType = root.GetAttribute("ScriptType");
			test.m_Name = Text(root, "Name");
			test.m_Description = Text(root, "Description");
			test.m_Script = Text(root, "Script");
			foreach (XmlElement r in root.SelectNodes("References/Reference"))
				test.m_References.Add(r.InnerText);
			foreach (XmlElement v in root.SelectNodes("Variables/Variable"))
			{
				TestCaseVariable variable = new TestCaseVariable();
				if (v.GetAttribute("Type") == "ArrayList")
				{
					ArrayList items = new ArrayList();
					foreach (XmlElement i in v.SelectNodes("Item")) items.Add(i.InnerText);
					variable.Set(v.GetAttribute("Name"), items);
				}
				else
					variable.Set(v.GetAttribute("Name"), v.InnerText);
				test.m_Variables.Add(variable);
			}
			return test;
		}

		private static string Text(XmlElement root, string name)
		{
			XmlNode node = root.SelectSingleNode(name);
			return node == null ? null : node.InnerText;
		}
	}

	public class XmlTestCaseWriter
	{
		public DHTestCase TestCase;

		/// <summary>The test case as XML text; variables keep their original values.</summary>
		public string BuildDHTCXml()
		{
			StringBuilder text = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };
			using (XmlWriter w = XmlWriter.Create(text, settings))
			{
				w.WriteStartElement("DHTestCase");
				w.WriteAttributeString("ScriptType", TestCase.m_ScriptType);
				w.WriteElementString("Name", TestCase.m_Name);
				w.WriteElementString("Description", TestCase.m_Description);
				w.WriteElementString("Script", TestCase.m_Script);
				w.WriteStartElement("References");
				foreach (object r in TestCase.m_References) w.WriteElementString("Reference", (string)r);
				w.WriteEndElement();
				w.WriteStartElement("Variables");
				foreach (TestCaseVariable v in TestCase.m_Variables)
				{
					w.WriteStartElement("Variable");
					w.WriteAttributeString("Name", v.m_Name);
					ArrayList items = v.m_OriginalValue as ArrayList;
					w.WriteAttributeString("Type", items != null ? "ArrayList" : "String");
					if (items != null)
						foreach (object i in items) w.WriteElementString("Item", Convert.ToString(i));
					else
						w.WriteString(Convert.ToString(v.m_OriginalValue));
					w.WriteEndElement();
				}
				w.WriteEndElement();
				w.WriteEndElement();
			}
			return text.ToString();
		}

		public void SaveTestCase(string fileName)
		{
			File.WriteAllText(fileName, BuildDHTCXml());
		}
	}
}
