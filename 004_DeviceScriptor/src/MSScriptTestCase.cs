using System;
using System.Collections;

namespace DeviceScriptor
{
	/// <summary>One action call of a test case: the action's name and its in arguments.</summary>
	public class MSScriptTestCase
	{
		public string ActionName;
		/// <summary>ArgInfo items.</summary>
		public ArrayList InArgList = new ArrayList();

		public class ArgInfo
		{
			public string ArgName;
			public string ArgValue;

			public ArgInfo(string name, string value)
			{
				ArgName = name;
				ArgValue = value;
			}
		}
	}
}
