using System.IO;
using System.Text;
using System.Collections;

namespace DLNABuilder {
	/// <summary>
	/// Class to help deal with library path generation for native code
	/// </summary>
	public class LibraryPaths {
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings">Settings structure that will contain the target type</param>
		public LibraryPaths(DLNASettings settings) {
			currentSettings = settings;
		}

		/// <summary>
		/// Returns a compilation specific relative path from one directory to another 
		/// </summary>
		/// <param name="Source">Source directory</param>
		/// <param name="Target">Target directory</param>
		/// <returns>Relative path</returns>
		public static string GetRelativePath(DirectoryInfo Source, DirectoryInfo Target) {
			// The result always ends in a backslash, or is empty when both paths are the same
			// directory.
			StringBuilder result = new StringBuilder();
			DirectoryInfo	saveTarget = Target;

			// Build a stack for the target directories, starting at the target
			// directory and going all the way back to the root directory.
			Stack	targetParents = new Stack();
			Stack	sourceParents = new Stack();
			bool	commonAncestorFound = false;
			DirectoryInfo targetParent = null;
			DirectoryInfo sourceParent = null;

			// Pushing from the leaf upward leaves each stack with its root on top, so popping
			// walks both paths from the root down.
			while (Source != null) {
				sourceParents.Push(Source);
				Source = Source.Parent;
			}

			while (Target != null) {
				targetParents.Push(Target);
				Target = Target.Parent;
			}

			while ((targetParents.Count > 0) && (sourceParents.Count > 0)) {
				// If the tops of the directory stacks are to directories, remove them 
				// and compare for a match.  Stop working the stacks when there's no match.
				targetParent = (DirectoryInfo)targetParents.Pop();
				sourceParent = (DirectoryInfo)sourceParents.Pop();

				// The first mismatch is one level below the deepest common ancestor; everything
				// above it in both stacks matched.
				if (targetParent.FullName != sourceParent.FullName) {
					while (sourceParents.Count > 0) {
						sourceParents.Pop();
						result.Append(@"..\");
					}

					// This extra step climbs out of the mismatched source directory already
					// popped. For example, C:\a\b\c to C:\a\x\y gives ..\..\x\y\.
					result.Append(@"..\");

					while (targetParents.Count > 0) {
						result.Append(targetParent.Name + @"\"); 
						targetParent = (DirectoryInfo)targetParents.Pop();
					}

					result.Append(targetParent.Name + @"\"); 
					commonAncestorFound = true;
					break;
				}
			}

			// Reached when Source is an ancestor of Target, so only the remaining target names are
			// appended, with no leading "..".
			if ((commonAncestorFound == false) && (sourceParents.Count == 0) && (targetParents.Count > 0)) {
				do  {
					targetParent = (DirectoryInfo)targetParents.Pop(); 
					result.Append(targetParent.Name + @"\"); 
				} while (targetParents.Count > 0);
			}

			// Reached when Target is an ancestor of Source, so one ".." is appended per remaining source level.
			if ((commonAncestorFound == false) && (targetParents.Count == 0) && (sourceParents.Count > 0)) {
				while (sourceParents.Count > 0) {
					sourceParents.Pop();
					result.Append(@"..\");
				}
			}

			return result.ToString();
		}

		/// <summary>
		/// Adds a library path relative to the current source to the path string
		/// </summary>
		/// <param name="libPath">Library path</param> 
		public void AddLibraryPath(DirectoryInfo libPath) {
			// Paths are made relative to the save path, so they only hold while the generated
			// project file sits in that folder.
			string relativePath = LibraryPaths.GetRelativePath(new DirectoryInfo(currentSettings.SavePath), libPath);
			paths.Add(relativePath);
		}

		/// <summary> 
		/// Gets a string containing the library paths in the form required by the target
		/// </summary>
		/// <returns>Library paths</returns>
		public override string ToString() {
			StringBuilder sb = new StringBuilder();

			// Targets not listed in the switch add nothing, so the result is empty for them.
			foreach(string path in paths) {
				switch(currentSettings.Target) {
					case TargetPlatform.CodeWarrior:
						sb.Append(path);
						sb.Append(";");
						break;

					case TargetPlatform.NMAKE:
					case TargetPlatform.VisualStudio7Native:
						// Quoting keeps paths containing spaces as a single /libpath argument.
						sb.Append(@"/libpath:""");
						sb.Append(path);
						sb.Append(@""" ");
						break;
				}
			}

			return sb.ToString();
		}

		public ArrayList paths = new ArrayList();

		protected DLNASettings currentSettings;
	}
}
