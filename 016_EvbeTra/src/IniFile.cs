using System.Runtime.InteropServices;
using System.Text;

namespace EvbeTra
{
    /// <summary>
    /// Reads and writes INI settings through the Win32 private-profile calls, passing path on every
    /// call.
    /// </summary>
    public class IniFile
    {
        public string path;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        /// <summary>
        /// Value is both the default and the result: a missing section or key returns the old
        /// Value. Results longer than 254 characters are cut to fit the 255-character buffer.
        /// </summary>
        public void IniReadValue(ref string Value, string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, Value, temp, 255, this.path);
            Value = temp.ToString();
        }
    }
}
