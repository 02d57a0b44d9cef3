/*
 * Reads and writes single key=value entries in an INI file at a fixed path. On Windows both calls
 * go to the kernel32 profile-string functions. On Unix the whole file is read as lines and
 * searched, and a write rewrites the whole file. In both read paths the caller's Value is kept as
 * the default when the key is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace EvbeTra
{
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
            // kernel32 exists on Windows only; elsewhere the file is edited here.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
                // A header matches only when the trimmed line equals "[Section]" exactly; a
                // missing section is appended at the end of the file.
                int section = lines.FindIndex(l => l.Trim() == "[" + Section + "]");
                if (section < 0)
                {
                    lines.Add("[" + Section + "]");
                    section = lines.Count - 1;
                }
                int i = section + 1;
                // Scans to the next header or to a line starting with "Key=" at the first column.
                // For example, with lines [A], x=1, [B], writing A/y=2 stops at [B] and inserts
                // y=2 before it.
                while (i < lines.Count && !lines[i].Trim().StartsWith("[") && !lines[i].StartsWith(Key + "="))
                    i++;
                if (i < lines.Count && lines[i].StartsWith(Key + "="))
                    lines[i] = Key + "=" + Value;
                else
                    lines.Insert(i, Key + "=" + Value);
                File.WriteAllLines(path, lines.ToArray());
                return;
            }
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        public void IniReadValue(ref string Value, string Section, string Key)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // A later header turns inSection off, and the loop goes on after a match, so the
                // last matching line in any copy of the section wins.
                bool inSection = false;
                foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                {
                    if (line.Trim().StartsWith("["))
                        inSection = line.Trim() == "[" + Section + "]";
                    else if (inSection && line.StartsWith(Key + "="))
                        Value = line.Substring(Key.Length + 1);
                }
                return;
            }
            // Values longer than this 255-character buffer come back truncated.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, Value, temp, 255, this.path);
            Value = temp.ToString();
        }
    }
}
