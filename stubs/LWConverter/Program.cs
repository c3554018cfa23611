// Stand-in for the scanner's converter program, which turns the scanner's raw scan files into
// exported text files. It is started with the raw files' full paths as its arguments.
//
// Raw input file: the scan's values as plain numbers with '.' as the decimal point, separated by
// commas, spaces or line breaks, e.g. "12.5,13,12.75" or one value a line.
//
// Its settings file is its own path in lower case with ".exe" changed to ".ini" (the same name
// the caller computes), and the key ExportPath in the section [Converter] names the folder the
// exports are written to.
//
// Export file: "<ExportPath>/<raw file name>.txt", CRLF line endings, 17 header lines, then one
// value a line in the current culture's number format. Exit code 0 when every file was
// converted, 1 when the export folder is not set, 2 when a raw file could not be read.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using IniFile;

namespace LWConverter
{
    internal static class Program
    {
        private const string Section = "Converter";
        private const string Key = "ExportPath";
        private const int HeaderLines = 17;

        private static int Main(string[] args)
        {
            var iniPath = Assembly.GetExecutingAssembly().Location.ToLower().Replace(".exe", ".ini");
            var exportPath = new Ini(iniPath).GetIniValue(Section, Key, "");
            if (exportPath.Length == 0)
            {
                Console.Error.WriteLine("No " + Key + " in [" + Section + "] of " + iniPath);
                return 1;
            }
            Directory.CreateDirectory(exportPath);
            foreach (var rawFile in args)
            {
                try
                {
                    var values = File.ReadAllText(rawFile)
                                     .Split(new[] {',', ' ', '\t', '\r', '\n'}, StringSplitOptions.RemoveEmptyEntries)
                                     .Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToList();
                    var export = new StringBuilder();
                    export.Append("LW converter export\r\n");
                    export.Append("Source: " + Path.GetFileName(rawFile) + "\r\n");
                    export.Append("Converted: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n");
                    export.Append("Points: " + values.Count + "\r\n");
                    for (var line = 4; line < HeaderLines; line++) export.Append("-\r\n");
                    foreach (var value in values) export.Append(value.ToString(CultureInfo.CurrentCulture) + "\r\n");
                    File.WriteAllText(Path.Combine(exportPath, Path.GetFileNameWithoutExtension(rawFile) + ".txt"), export.ToString());
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(rawFile + ": " + e.Message);
                    return 2;
                }
            }
            return 0;
        }
    }
}
