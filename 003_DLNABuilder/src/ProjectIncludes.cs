using System;
using System.IO;
using System.Text;
using System.Collections;

namespace DLNABuilder {	
	/// <summary>
	/// Class to help deal with include path generation for native code
	/// </summary>
	public class ProjectIncludes {
		protected DLNASettings  CurrentSettings;
		protected Hashtable     FileTable;
		private   StringBuilder Includes;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings">Settings structure that will contain the target type</param>
		public ProjectIncludes(DLNASettings settings) {      
			CurrentSettings = settings;
			FileTable = new Hashtable();
			Includes = new StringBuilder();
		}

		/// <summary>
		/// Gets the include paths in a string
		/// </summary>
		/// <returns>Include path string</returns>
		public override string ToString() {
			return Includes.ToString();
		}
      
		/// <summary>
		/// Adds a source directory to the include path
		/// </summary>
		/// <param name="sourceDir">Source directory</param>
		public void AddIncludes(DirectoryInfo sourceDir) {
			// A null directory stands for the project folder itself, tracked under key 0 so that
			// it is emitted at most once.
			if (sourceDir == null &&  !(FileTable.Contains(0 /* start of heirarchy */))) {
				FileTable[0] = true; 
				Includes.Append(AddIncludesEx(sourceDir, ""));
			}
			else if (sourceDir != null && !(FileTable.Contains(sourceDir.FullName))) {
				FileTable[sourceDir.FullName] = true; 
				Includes.Append(AddIncludesEx(sourceDir, ""));
			}
		}
      
		/// <summary>
		/// Traverses the directory tree and builds the include path string
		/// </summary>
		/// <param name="sourceDir">Directory</param>
		/// <param name="parent">Relative path of parent directory</param>
		protected string AddIncludesEx(DirectoryInfo sourceDir, string parent) {
			StringBuilder result = new StringBuilder();
         
			switch(CurrentSettings.Target) {
				case TargetPlatform.CodeWarrior:
					if (sourceDir != null)
						result.Append(@"." + parent + @"\" + sourceDir.Name + ";");
					else
						result.Append(@".\;");
					break;

				case TargetPlatform.NMAKE:
				case TargetPlatform.VisualStudio7Native:
					if(sourceDir != null)
						result.Append(@" /I ""." + parent.Replace(@"\", "/") + "/" + sourceDir.Name + @"""");
					else
						result.Append(@" /I ""./""");
					break;

				case TargetPlatform.GCC:
					if(sourceDir != null)
						result.Append(@" -I." + parent.Replace(@"\", "/") + "/" + sourceDir.Name + " ");
					else
						result.Append(@" -I./ -I../ ");
					break;
			}

			if (sourceDir != null) {
				foreach (DirectoryInfo d in sourceDir.GetDirectories()) {
					// Version-control folders are skipped along with everything beneath them.
					if (d.Name != "CVS") {
						result.Append(AddIncludesEx(d, parent + @"\" + sourceDir.Name));
					}
				}
			}

			return result.ToString();
		}
	}
}
