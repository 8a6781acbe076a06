using System;
using System.IO;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ImportController
{
    /// <summary>
    /// Reads values from an .ini style file, such as the [InternetShortcut] section of an
    /// Internet Explorer .url shortcut:
    ///     [InternetShortcut]
    ///     URL=http://www.example.com/
    /// Section and key names are matched without regard to case.
    /// </summary>
    public class IniFile
    {
        private const string MODULENAME = "IniFile.cs";

        public string path;

        public IniFile(string iniPath)
        {
            path = iniPath;
        }

        /// <summary>
        /// The value of the key in the section, trimmed; empty when the file, the section or the
        /// key is missing.
        /// </summary>
        public string IniReadValue(string section, string key)
        {
            string value = "";

            if (File.Exists(path))
            {
                bool isInSection = false;

                foreach (string fileLine in File.ReadAllLines(path))
                {
                    string line = fileLine.Trim();

                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        isInSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    }
                    else if (isInSection)
                    {
                        int equalsIndex = line.IndexOf('=');
                        if (equalsIndex > 0)
                        {
                            if (string.Equals(line.Substring(0, equalsIndex).Trim(), key, StringComparison.OrdinalIgnoreCase))
                            {
                                value = line.Substring(equalsIndex + 1).Trim();
                                break;
                            }
                        }
                    }
                }
            }

            return value;
        }
    }
}
