using System;
using EvbeTra.Properties;

namespace EvbeTra
{
	/// <summary>
	/// The one log of the program: every part adds lines here, and the main window shows them
	/// through the callbacks it hands to Setup. Before Setup, lines go to the console.
	/// </summary>
	public class SystemLogSingleton
	{
		public enum Category
		{
			Info,
			Warning,
			Error
		}

		public enum Action
		{
			FileNew,
			FileOpen,
			FileSave,
			ValidationError,
			AddBas,
			AddGen,
			AddSpec,
			AddCC,
			AddCmd,
			AddParm,
			AddVG,
			AddNewVersion,
			EditBas,
			EditGen,
			EditSpec,
			EditCmd,
			EditParm,
			RemoveBas,
			RemoveGen,
			RemoveSpec,
			RemoveCC,
			RemoveCmd,
			RemoveParm,
			ROOn,
			ROOff,
			CSharpCodeGeneration,
			CHeaderCodeGeneration
		}

		public delegate void AddLineCallBack(string message);
		public delegate void ClearLogCallBack();

		private static readonly SystemLogSingleton instance = new SystemLogSingleton();
		private AddLineCallBack addLine;
		private ClearLogCallBack clearLog;

		private SystemLogSingleton()
		{
		}

		public static SystemLogSingleton Instance
		{
			get { return instance; }
		}

		public void Setup(AddLineCallBack addLineCallBack, ClearLogCallBack clearLogCallBack)
		{
			addLine = addLineCallBack;
			clearLog = clearLogCallBack;
		}

		/// <summary>
		/// Writes "Category - Action: text", the names taken from the SystemLog_ resources.
		/// </summary>
		public void DoAddLogLine(Category category, Action action, string text)
		{
			string line = string.Format("{0} - {1}: {2}",
				Resources.ResourceManager.GetString("SystemLog_Category_" + category) ?? category.ToString(),
				Resources.ResourceManager.GetString("SystemLog_Action_" + action) ?? action.ToString(), text);
			if (addLine != null)
				addLine(line);
			else
				Console.WriteLine(line);
		}

		public void DoClearLog()
		{
			if (clearLog != null)
				clearLog();
		}
	}
}
