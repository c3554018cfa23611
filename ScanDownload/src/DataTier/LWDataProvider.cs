/*
 * Reads LW perm tester scans from files on a drive found by its volume label, not over a serial
 * line. DownLoadData collects the input files and passes them to an external converter program
 * through RunConverter. It then reads each converted file and turns it into one scan through
 * ParseScanData. Along the way it reports progress through the BackgroundWorker and stops early
 * when CancelFlag is set. LoadScanData and LoadXmlScanData rebuild Scans from saved text or XML
 * instead. When appendData is false each loader first replaces Scans, and each new scan takes
 * Scans.Count as its index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Dynamic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using IniFile;
using ScanDownload.Properties;
using Strings = ScanDownload.Properties.Strings;

namespace ScanDownload.DataTier
{
    public class LWDataProvider : DataProviderFactory, IScanDataProvider
    {
        /// <summary>
        /// Holds the port and scanner settings passed to SetComport; nothing in this class opens
        /// the port, so only ScannerType and ScanMarker are set on it.
        /// </summary>
        private readonly ComportSettings _cs = new ComportSettings();
        /// <summary>
        /// Unit name read once from the MetricUnits setting and stamped on the info header and on
        /// every scan this class builds.
        /// </summary>
        private string Units { get; }

        /// <summary>
        /// The scanner type is set on _cs before SetComport receives it; the caller's scan type and
        /// the configured unit are then recorded in InfoHeaderData.
        /// </summary>
        public LWDataProvider(string scanDataPath, string scanType)
            : base(scanDataPath)
        {
            _cs.ScannerType = Enums.ScannerTypeEnum.LWPermTester;
            SetComport(_cs);
            ScannerType = Enums.ScannerTypeEnum.LWPermTester;
            SerialData += SerialDataChanged;
            PortData += PortDataChanged;
            TimeChanged += SerialDataChanged;
            InfoHeaderData.ScanType = scanType;
            Units = Settings.Default.MetricUnits;
            InfoHeaderData.UnitType = Units;
        }

        /// <summary>
        /// Returns the root name of the first ready drive whose label equals the configured volume
        /// name, such as "E:\", or an empty string when none matches. Drives that are not ready are
        /// filtered out before VolumeLabel is read, since reading it on such a drive throws.
        /// </summary>
        public string DriveLetter()
        {
            var driveLetter = "";
            var drives = DriveInfo.GetDrives().Where(driveInfo => driveInfo.IsReady).Where((driveInfo => driveInfo.VolumeLabel.Equals(Settings.Default.LWPressTuner_ValumeName)));
            foreach (var driveInfo in drives)
            {
                driveLetter = driveInfo.Name;
                break;
            }
            return driveLetter;
        }
        /// <summary>
        /// Passes straight through to the port held in _cs; no settings are loaded or stored here.
        /// </summary>
        SerialPort IScanDataProvider.SerialPortSettings 
        { 
            get => _cs.ComPort; 
            set => _cs.ComPort = value;
        }

        /// <summary>
        /// True only while the labelled drive is present; no port is touched.
        /// </summary>
        public bool TestDataPort()
        {
            return DriveLetter().Length > 0;

        }
        private void SerialDataChanged(object sender, Events.ScanEventArgs e)
        {
        }
        private void PortDataChanged(object sender, Events.PortEventArgs e)
        {
        }
        /// <summary>
        /// Only the overload taking a BackgroundWorker downloads; this one always throws.
        /// </summary>
        public void DownLoadData(bool appendData)
        {
            throw new Exception(Strings.PermTesterNotSupported);
        }

        public void DownLoadData(bool appendData, BackgroundWorker worker)
        {
            var filePath = Settings.Default.LWPressTuner_FilePath;
            // The converter program path is set to DataPath and saved, so the fallback branch
            // below looks for the converter under DataPath\Converter.
            Settings.Default.LWPressTunerConverterProgramPath = Settings.Default.DataPath;
            Settings.Default.Save();
            if (!appendData)
            {
                Scans = new List<ScanDataConversion>();
            }

            var e = new Events.ScanEventArgs {ScannerType = ScannerType};
            OnProcessedDataChange(ScannerType, e);

            e.ProcessNumber = 1;
            worker.ReportProgress(0, e);
            _cs.ScanMarker = "ACK";
            _cs.ScannerType = Enums.ScannerTypeEnum.LWPermTester;

            worker.ReportProgress(0, e);
            e.ProcessNumber = 2;
            // A cancel here adds nothing, though Scans has already been cleared when not
            // appending.
            if (CancelFlag)
            {
                return;
            }

            // Input files are matched only by the configured extension; a type of ".dat" would
            // give the pattern "*.dat".
            var allFiles = Directory.GetFiles(filePath, "*"+Settings.Default.LWPressTuner_FileType);
            // A converter beside the data files runs in place and keeps the output folder already
            // in its INI. Otherwise the copy under the converter path runs with its output
            // redirected to DataPath\Converter\export. Either way allFiles now holds the
            // converter's output files, not the inputs, or null.
            allFiles = File.Exists(Path.Combine(filePath, Settings.Default.LWPressTunerConverterProgram))
                ? RunConverter(filePath, allFiles,"")
                : RunConverter(Path.Combine(Settings.Default.LWPressTunerConverterProgramPath, "Converter"), allFiles,
                        Path.Combine(Settings.Default.DataPath, "Converter","export"));

            e.ScanData = new ScanDataConversion(ScannerType, "", false);
            e.Message = Strings.ReadingData;
            worker.ReportProgress(0, e);
            // Null means the converter did not start, ran too long or failed, and nothing is
            // parsed.
            if (allFiles != null)
            {
                // Sorting fixes the order, so scan names and indexes follow the output file names.
                Array.Sort(allFiles);
                foreach (var file in allFiles)
                {
                    using (var sr = new StreamReader(file))
                    {
                        var sb = new StringBuilder(sr.ReadToEnd());
                        ParseScanData(sb);
                    }
                    // Each parsed file raises two reports, one with ProcessNumber 3 and one with
                    // 2.
                    e.ProcessNumber = 3;
                    worker.ReportProgress(0, e);

                    e.ProcessNumber = 2;
                    worker.ReportProgress(0, e);
                    // Cancel is checked only after a file is parsed, so the file in hand is always
                    // finished.
                    if (CancelFlag)
                    {
                        break;
                    }
                }
            }
            e.Message = "";
            worker.ReportProgress(0, e);
        }

        /// <summary>
        /// Runs the external converter on the input files that exist and returns the files it wrote
        /// to its output folder. Returns null when no process started, when it ran past five
        /// seconds or when it exited with a non-zero code. Throws when the program is not found
        /// under programPath.
        /// </summary>
        private static string[] RunConverter(string programPath, IEnumerable<string> inputFiles, string converterDataPath)
        {
            string[] allFiles = null;
            var programPathAndFile = Path.Combine(programPath, Settings.Default.LWPressTunerConverterProgram);
            // The INI sits beside the program under the same name: "C:\Conv\Tool.EXE" gives
            // "c:\conv\tool.ini", since the path is lowercased before ".exe" is replaced.
            var programIniFile = programPathAndFile.ToLower().Replace(".exe", ".ini");
            if (new FileInfo(programPathAndFile).Exists)
            {
                // Builds one space-separated argument string of quoted full paths. Missing files
                // are dropped and the string starts with spaces.
                var fileNames = inputFiles.Select(f => new FileInfo(f)).Where(file => file.Exists).Aggregate(" ", (current, file) => current + " \"" + file.FullName + "\"");
                
                var ini = new Ini(programIniFile);
                // A non-empty path is written into the INI as the output folder. The INI value is
                // then read back with the argument as default, so an empty argument keeps whatever
                // folder the INI already names.
                if (converterDataPath.Length>0)
                {
                    ini.SetIniValue(Settings.Default.LWPressTunerINISection, Settings.Default.LWPressTunerINIKey, converterDataPath);
                }

                converterDataPath = ini.GetIniValue(Settings.Default.LWPressTunerINISection, Settings.Default.LWPressTunerINIKey, converterDataPath);
                if (!Directory.Exists(converterDataPath))
                {
                    Directory.CreateDirectory(converterDataPath);
                }

                //delete all .txt files
                var txtFiles = Directory.GetFiles(converterDataPath, "*.txt");
                // Old .txt output is removed first, so leftover results from an earlier run cannot
                // be collected as new ones.
                foreach (var file in txtFiles)
                {
                    File.Delete(Path.Combine(converterDataPath, file));
                }
                var processInfo = new ProcessStartInfo
                                  {
                                      UseShellExecute = true,
                                      WorkingDirectory =programPath,
                                      Arguments = fileNames,
                                      FileName = programPathAndFile,
                                  };
                // The process is disposed when the method returns; a null process means nothing
                // new was started.
                using var process = Process.Start(processInfo);
                if (process == null)
                {
                    return null;
                }
                // WaitForInputIdle needs the converter to have a window and message loop, or it
                // throws; after that the converter gets up to 5000 ms to finish.
                process.WaitForInputIdle();
                process.WaitForExit(5000);
                // A converter still running is closed through its window if it responds, otherwise
                // killed; allFiles stays null, so none of that run's output is read.
                if (!process.HasExited)
                {
                    if (process.Responding)
                    {
                        process.CloseMainWindow();
                    }
                    else
                    {
                        process.Kill();
                    }
                }
                else
                {
                    // Only a zero exit code leads to listing the output folder's files that match
                    // the configured pattern.
                    if (process.ExitCode != 0)
                    {
                        return null;
                    }
                    if (Directory.Exists(converterDataPath))
                    {
                        allFiles = Directory.GetFiles(converterDataPath, 
                            Settings.Default.LWPressTunerConverterProgramFileType);
                    }
                }
            }
            else
            {
                throw new Exception("Can Not Find " + programPathAndFile+ " - Make Sure The Program Is On The Scanner");
            }

            return allFiles;
        }
        /// <summary>
        /// Rebuilds scans from "&lt;ScannerType&gt;.txt" in the working directory, not
        /// ScanDataPath; a missing file leaves Scans as it is after the optional reset.
        /// </summary>
        public void LoadScanData(bool appendData)
        {
            if (!appendData)
            {
                Scans = new List<ScanDataConversion>();
            }
            var filename = string.Format("{0}.txt", ScannerType);
            var finfo = new FileInfo(filename);
            if (!finfo.Exists)
            {
                return;
            }
            var sr = new StreamReader(filename);
            var buffer = sr.ReadToEnd();
            sr.Close();
            // Pieces of three characters or fewer are skipped and each kept piece loses its last
            // character. For "abcd#xy#efgh\n" the kept "abcd" and "efgh\n" become "abc" and
            // "efgh", named from GraphHeading[0] and [1]. ctr advances only for kept pieces, so
            // GraphHeading and Position need one entry for each.
            var strLine = buffer.Split('#');
            var ctr = 0;
            foreach (var t in strLine)
            {
                if (t.Length <= 3)
                {
                    continue;
                }
                var scan = new ScanDataConversion(ScannerType, t.Remove(t.Length - 1))
                           {
                               HeaderData = {Name = GraphHeading[ctr], PositionNumber = Position[ctr++], UnitType = Units},
                               Index = Scans.Count
                           };
                Scans.Add(scan);
            }
        }

        /// <summary>
        /// Reads "&lt;ScannerType&gt;.xml" under ScanDataPath and copies every record with more
        /// than three characters of data, keeping its header fields but replacing its unit with
        /// Units.
        /// </summary>
        public void LoadXmlScanData(bool appendData)
        {
            if (!appendData)
            {
                Scans = new List<ScanDataConversion>();
            }
            var filename = Path.Combine(ScanDataPath, ScannerType.ToString()) + ".xml";
            var finfo = new FileInfo(filename);
            if (!finfo.Exists)
            {
                return;
            }
            var xml = new XmlData();
            var d = xml.DeserializeObject(filename);
            var conversions = d.ScanDataList.Where(data => data.StrScanData.Length > 3).Select(data => new ScanDataConversion(ScannerType, data.StrScanData)
                                                                                                        {
                                                                                                            HeaderData =
                                                                                                            {
                                                                                                                Name = data.HeaderData.Name,
                                                                                                                PositionNumber = data.HeaderData.PositionNumber,
                                                                                                                Comments = data.HeaderData.Comments,
                                                                                                                MachineNumber = data.HeaderData.MachineNumber,
                                                                                                                MillName = data.HeaderData.MillName,
                                                                                                                MillNumber = data.HeaderData.MillNumber,
                                                                                                                Version = data.HeaderData.Version,
                                                                                                                VtsrVersion = data.HeaderData.VtsrVersion,
                                                                                                                UnitType = Units,
                                                                                                                TimeStamp = data.HeaderData.TimeStamp
                                                                                                            },
                                                                                                            ScannerType = data.ScannerType,
                                                                                                            ScanType = data.ScanType,
                                                                                                            Index = Scans.Count
                                                                                                        });
            // The Select is deferred and runs inside this loop, so each Index reads Scans.Count
            // after the previous Add. On an empty list the records get indexes 0, 1, 2 and so on.
            foreach (var scan in conversions)
            {
                Scans.Add(scan);
            }

        }

        /// <summary>
        /// Turns the text of one converted file into a single scan named scan&lt;n&gt; with type
        /// "M".
        /// </summary>
        private void ParseScanData(StringBuilder buffer)
        {
            var text = buffer.ToString();
            var i = text.LastIndexOf('\n');
            // When the text ends in a newline, the character before it and the newline itself,
            // normally "\r\n", are cut so the split leaves no empty last line.
            if(text.Length-1==i)
                buffer.Remove(i - 1, 2);
            var strLine = Regex.Split(buffer.ToString(), "\\r\\n").ToList();
            // The first 17 lines are a header and are dropped; fewer than 17 lines makes
            // RemoveRange throw ArgumentException rather than DataException. A 20-line file leaves
            // 3 lines, meeting the two-line minimum.
            strLine.RemoveRange(0, 17);
            if (strLine.Count < 2)
                throw new Exceptions.DataException("\nInvalid Data or No Scans Found");

            // Any failure while building the scan is rethrown as the same DataException.
            try
                {
                    var scan = new ScanDataConversion(ScannerType, strLine.ToArray())
                               {
                                   HeaderData = {Name = string.Format("scan{0}", Scans.Count), UnitType = Units},
                                   ScanType = "M",
                                   Index = Scans.Count
                               };
                    Scans.Add(scan);
            }
            catch
            {
                throw new Exceptions.DataException("\nInvalid Data or No Scans Found");
            }
        }
        /// <summary>
        /// Maps a byte to the ISO-8859-1 character with the same code point, so 0xE9 gives 'é'.
        /// </summary>
        public static char Chr(byte src)
        {
            return Encoding.GetEncoding("iso-8859-1").GetChars(new[] { src })[0];
        }
    }
}
