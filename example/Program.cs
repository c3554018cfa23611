using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BraviRen.Charts;
using ErrorLoggerLib;
using ScanDownload;
using ScanDownload.Enums;

namespace ScanDownloadHost
{
    /// <summary>
    /// Example host: does the calling program's part for the scan dialog and the chart report.
    /// Arguments: data folder, then optionally scanner type, scan type (M or P) and headings.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var dataPath = args.Length > 0 ? args[0] : Environment.CurrentDirectory;
            // The dialog joins file names to the data path by plain concatenation.
            if (!dataPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                dataPath += Path.DirectorySeparatorChar;
            var scanner = args.Length > 1 ? (ScannerTypeEnum)Enum.Parse(typeof(ScannerTypeEnum), args[1]) : ScannerTypeEnum.CalteVik;
            var scanType = args.Length > 2 ? args[2] : "M";

            ErrorLogger.FileName = Path.Combine(dataPath, "ScanDownloadErrors.log");

            Application.EnableVisualStyles();
            var panel = new GraphsPanel(dataPath, "en-US", scanner, scanType);
            if (args.Length > 3)
                panel.GraphHeading = args.Skip(3).ToArray();
            panel.DisplayScreen();
            panel.ShowDialog();
            if (!panel.Accept)
                return;

            var scans = panel.GetScansList;
            var comments = panel.CommentsArray;
            for (var i = 0; i < scans.Count; i++)
            {
                var header = scans[i].HeaderData;
                Console.WriteLine("{0}: {1} points, range {2} to {3}, comment \"{4}\"",
                    header.Name, scans[i].ScanData.Length, header.Min, header.Max, comments[i]);
            }

            try
            {
                // The report takes 512 values per scan: the scans are resized to that length.
                new CreateChartsObj().CreateCharts(scans.Select(s => (object)new ScanDataConversion(s.ScannerType, s.ScanData) { DataLength = 512 }.ScanData).ToList());
            }
            catch (Win32Exception ex)
            {
                // The report is saved before it is opened; opening needs a program for its type.
                Console.WriteLine("Report saved, not opened: {0}", ex.Message);
            }
        }
    }
}
