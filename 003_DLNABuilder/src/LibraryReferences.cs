using System;
using System.Collections;
using System.Windows.Forms;
using System.Text;

namespace DLNABuilder  {
	/// <summary>
	/// Class to help deal with library reference generation for native code
	/// </summary>
	public class LibraryReferences {		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="settings">Settings structure that will contain the target type</param>
		public LibraryReferences(DLNASettings settings) {
			CurrentSettings = settings;
		}

		/// <summary>
		/// Adds a library reference to the string
		/// </summary>
		/// <param name="libraryReference">Library reference</param> 
		public void AddLibraryReference(string libraryReference) {
			// the library path is case insensitive
			LibraryTable[libraryReference.ToLower()] = libraryReference;
		}
	
		/// <summary> 
		/// Gets a string containing the library references in the form required by the target
		/// </summary>
		/// <returns>Library references</returns>
		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			IDictionaryEnumerator libListEnum;

			// Hashtable order is unspecified, so libraries are not emitted in the order they were
			// added; this matters when link order matters.
			libListEnum = LibraryTable.GetEnumerator();
			while(libListEnum.MoveNext()) {
				switch(CurrentSettings.Target) {
					// GCC gets the bare name after -l, so callers must pass a name in that form
					// rather than a file name.
					case TargetPlatform.GCC:
						sb.Append("-l");
						sb.Append(libListEnum.Value.ToString());
						sb.Append(" ");
						break;

					case TargetPlatform.CodeWarrior:
					case TargetPlatform.NMAKE:
					case TargetPlatform.VisualStudio7Native:
						sb.Append(libListEnum.Value.ToString());
						sb.Append(" ");
						break;

					case TargetPlatform.Metrowerks:
					// Metrowerks output is one LIBRARY line per entry, terminated with CRLF,
					// instead of a space-separated list.
					sb.Append("LIBRARY         ");
					sb.Append(libListEnum.Value.ToString());
					sb.Append("\r\n");
					break;
				}
			}

			return sb.ToString();
		}


		protected DLNASettings CurrentSettings;
		/// <summary>
		/// Hashtable to store unique library reference entries
		/// </summary>
		protected Hashtable LibraryTable = new Hashtable();
	}
}
