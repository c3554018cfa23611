// Stand-in for the IniFile library: reads and writes one value of a Windows-style .ini file
// ("[section]" lines followed by "key=value" lines). The parsing and writing are done by the
// ini-parser package.
using System.IO;
using System.Text;
using IniParser;
using IniParser.Model;

namespace IniFile
{
    /// <summary>
    /// One .ini file, named by its path. Every call reads the file afresh, so changes made by
    /// other programs between calls are seen.
    /// </summary>
    public class Ini
    {
        private readonly string _path;
        private readonly FileIniDataParser _parser = new FileIniDataParser();

        public Ini(string iniPath)
        {
            _path = iniPath;
        }

        /// <summary>
        /// Sets the key in the section, adding either when missing. The file is created when it
        /// does not exist. The file is written as UTF-8 without a byte-order mark.
        /// </summary>
        public void SetIniValue(string section, string key, string value)
        {
            var data = File.Exists(_path) ? _parser.ReadFile(_path) : new IniData();
            data.Sections.AddSection(section);
            data[section][key] = value;
            _parser.WriteFile(_path, data, new UTF8Encoding(false));
        }

        /// <summary>
        /// Returns the key's value, or defaultValue when the file, the section or the key is
        /// missing.
        /// </summary>
        public string GetIniValue(string section, string key, string defaultValue)
        {
            if (!File.Exists(_path)) return defaultValue;
            var keys = _parser.ReadFile(_path)[section];
            return keys != null && keys.ContainsKey(key) ? keys[key] : defaultValue;
        }
    }
}
