using System;
using System.IO;
using System.Text;
using System.Collections;

namespace DLNABuilder {
	/// <summary>
	/// Class to help deal with file reference generation for native code
	/// </summary>
	public class ProjectReferences {
		protected Hashtable FileTable;	
		protected DLNASettings CurrentSettings;
		protected StringBuilder References;
		protected DirectoryInfo RootFolder;
		
		/// <summary>
		/// Gets file references string
		/// </summary>
		/// <returns>File reference string</returns>
		public override string ToString() {
			return References.ToString();
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings">Settings structure that will contain the target type</param>
		public ProjectReferences(DLNASettings settings)	{
			CurrentSettings = settings;
			References = new StringBuilder();
			FileTable = new Hashtable();
			// The root folder bounds RelativePathFromDirInfo, so Metrowerks paths are relative to
			// the save path.
			RootFolder = new DirectoryInfo(settings.SavePath);
		}
      
		/// <summary>
		/// Adds a source directory to the reference path
		/// </summary>
		/// <param name="sourceDir">Source directory</param>
		public void AddReferences(DirectoryInfo sourceDir) {
			// A directory that was already added is ignored, so its files are not listed twice. A
			// null sourceDir throws here.
			if (!(FileTable.Contains(sourceDir.FullName))) {
				FileTable[sourceDir.FullName] = true; 
				References.Append(AddReferencesEx(sourceDir, ""));
			}
		}

		/// <summary> 
		/// Simplified utility method to go from a subdirectory relative path,
		/// to a relative path that is relative to the root directory directory
		/// </summary>
		/// <param name="d">The subdirectory</param>
		/// <returns> A relative path to root directory</returns>
		private string RelativePathFromDirInfo(DirectoryInfo d) {
			StringBuilder path = new StringBuilder();
				
			// Stops at the root folder or at the drive root. A directory outside the root
			// therefore yields "." followed by its full path without the drive, e.g. .\other\dir.
			for( ; d.Parent != null && (d.FullName != RootFolder.FullName); d = d.Parent) {
				path.Insert(0, "\\" + d.Name);
			}
			path.Insert(0, ".");
			return path.ToString();
		}

		private string RelativePathFromFileInfo(FileInfo f) {
			return RelativePathFromDirInfo(f.Directory);
		}

		/// <summary>
		/// Traverses the directory tree and builds the reference string
		/// </summary>
		/// <param name="sourceDir">Source directory</param>
		/// <param name="parent">String containing path to parent</param>
		/// <returns>String containing the file reference</returns>
		protected string AddReferencesEx(DirectoryInfo sourceDir, string parent) {
			StringBuilder result = new StringBuilder();
			
			switch(CurrentSettings.Target) {
				case TargetPlatform.Metrowerks:
					result.Append("USERINCLUDE\t" + RelativePathFromDirInfo(sourceDir) + "\r\nSOURCEPATH\t" + RelativePathFromDirInfo(sourceDir) + "\r\n");
					foreach(FileInfo f in sourceDir.GetFiles())
					{
						if(f.Extension.ToLower() == ".c" ||
							f.Extension.ToLower() == ".cpp")
							result.Append(@"SOURCE	" + f.Name + "\r\n");
					}


					foreach(DirectoryInfo d in sourceDir.GetDirectories()) {
						if(d.Name != "CVS")	{
							result.Append(AddReferencesEx(d, parent + @"\" + sourceDir.Name));
						}
					}			
					break;

				case TargetPlatform.GCC:
					foreach(FileInfo f in sourceDir.GetFiles()) {
						// Only .c files become object entries; .cpp files are not listed for GCC.
						// Each entry ends with a backslash-newline so the make list continues.
						if(f.Extension.ToLower() ==  ".c") {
							result.Append(
								f.Name.Substring(0, (f.Name.Length - f.Extension.Length)) +
								".o \\\n");
						}
					}

					foreach(DirectoryInfo d in sourceDir.GetDirectories()) {
						if(d.Name != "CVS") {
							result.Append(AddReferencesEx(d, parent + @"\" + sourceDir.Name));
						}
					}			

					break;

				case TargetPlatform.CodeWarrior:
					// Filters nest because subdirectories recurse before the closing tag,
					// mirroring the folder tree.
					result.Append(@"<Filter Name=""" + sourceDir.Name + @""" Filter="""">");

					// Every file is listed here regardless of extension, unlike the other targets.
					foreach(FileInfo f in sourceDir.GetFiles()) {
						result.Append(
							@"<File RelativePath=""." + parent + @"\" + sourceDir.Name + @"\" + f.Name + @""" />");
					}

					foreach(DirectoryInfo d in sourceDir.GetDirectories()) {
						if (d.Name != "CVS") {
							result.Append(AddReferencesEx(d, parent + @"\" + sourceDir.Name));
						}
					}			

					result.Append(@"</Filter>");
					break;

				case TargetPlatform.NMAKE:
				case TargetPlatform.VisualStudio7Native:
					string[] configurations = new string[] {
						"SampleProject - Win32 (WCE emulator) Release",
						"SampleProject - Win32 (WCE emulator) Debug",
						"SampleProject - Win32 (WCE ARMV4) Release",
						"SampleProject - Win32 (WCE ARMV4) Debug"
					};

					result.Append(@"# Begin Group """ + sourceDir.Name + "\"\r\n\r\n");
					result.Append("# PROP Default_Filter \"\"\r\n\r\n");

					foreach(FileInfo f in sourceDir.GetFiles()) {
						// The extension comparison here is case-sensitive, so .C or .H files are
						// left out for these targets.
						if (f.Extension == ".c") {
							string baseName = f.Name.Substring(0, (f.Name.Length - f.Extension.Length));
							string dependency = "DEP_CPP_" + baseName + "=\\\r\n" +
								"\t\"." + parent + @"\" + sourceDir.Name + @"\" + baseName + ".h\"\\\r\n";

							result.Append("# Begin Source File\r\n\r\n");
							result.Append("SOURCE=." + parent + @"\" + sourceDir.Name + @"\" + f.Name + "\r\n");

							for (int i = 0; i < configurations.Length; i++) {
								// The first configuration opens the conditional, the rest chain
								// with !ELSEIF, and !ENDIF closes it after the loop.
								result.Append((i == 0) ? "!IF  " : "!ELSEIF  ");
								result.Append("\"$(CFG)\" == \"" + configurations[i] + "\"\r\n");
								result.Append(dependency);
							}

							result.Append("!ENDIF\r\n");
							result.Append("# End Source File\r\n");
						}

						if (f.Extension == ".h") {
							result.Append("# Begin Source File\r\n\r\n");
							result.Append("SOURCE=." + parent + @"\" + sourceDir.Name + @"\" + f.Name + "\r\n");
							result.Append("# End Source File\r\n");
						}
					}

					foreach(DirectoryInfo d in sourceDir.GetDirectories()) {
						if (d.Name != "CVS") {
							result.Append(AddReferencesEx(d, parent + @"\" + sourceDir.Name));
						}
					}

					result.Append("# End Group\r\n");
					break;
			}
			return result.ToString();
		}
	}
}
