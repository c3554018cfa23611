/*
 * Finds Cytenia scan files in a configured folder, turns each one into a ScanDataConversion and
 * adds it to the shared Scans list; it can also reload saved scans from a text or XML file.
 * DownLoadData runs on a BackgroundWorker. It lists files by extension and sorts them, then passes
 * each through ParsePermScanData or ParseHumScanData. Those reduce the file to one value per line
 * ending in a "0000,00" line, which ParseScanData strips before building the scan. The scan type
 * given at construction is stored in InfoHeaderData.ScanType. It chooses between metric and US
 * units, between the perm and moisture file lists, and which column the parsers return.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ScanDownload.Enums;
using ScanDownload.Events;
using ScanDownload.Exceptions;
using Strings = ScanDownload.Properties.Strings;
using Settings = ScanDownload.Properties.Settings;

namespace ScanDownload.DataTier {
    public class CyteniaDataProvider : DataProviderFactory, IScanDataProvider, IDataProviderFactory, IInfoData, IFindComport {
        #region Constructors

        /// <summary>
        /// Holds the scanner type, serial port and scan marker for this provider; the constructor
        /// passes it to SetComport, and the explicit SerialPortSettings property reads and writes
        /// its ComPort.
        /// </summary>
        private readonly ComportSettings _cs = new ComportSettings();
        public CyteniaDataProvider(string scanDataPath, string scanType) : base(scanDataPath) {
            _cs.ScannerType = ScannerTypeEnum.Cytenia;
            _cs.ComPort = ((IScanDataProvider)this).SerialPortSettings;
            SetComport(_cs);

            ScannerType = ScannerTypeEnum.Cytenia;
            SerialData += SerialDataChanged;
            PortData += PortDataChanged;
            TimeChanged += SerialDataChanged;
            InfoHeaderData.ScanType = scanType;
            // ScanType must already be assigned on the line above; "P" selects metric units and
            // any other value selects US units.
            Units = InfoHeaderData.ScanType.Equals("P") ? Settings.Default.MetricUnits : Settings.Default.USUnits;
            InfoHeaderData.UnitType = Units;
        }

        #endregion
        #region Private Method

        /// <summary>
        /// Fixed at construction and stamped as UnitType on every scan this class creates or loads.
        /// </summary>
        private string Units { get; }
        
        /// <summary>
        /// Returns the root name of the first ready drive whose volume label equals the configured
        /// name, or an empty string when none matches; IsReady is filtered first and LINQ is lazy,
        /// so VolumeLabel is only read on ready drives, where it does not throw IOException.
        /// </summary>
        public string DriveLetter() {
            string driveLetter = "";
            foreach (DriveInfo driveInfo in DriveInfo.GetDrives().Where(driveInfo => driveInfo.IsReady).Where(driveInfo => driveInfo.VolumeLabel.Equals(Settings.Default.Cytenia_ValumeName))) {
                driveLetter = driveInfo.Name;
                break;
            }
            return driveLetter;
        }

        #endregion
        #region Implements IScanDataProvider
        SerialPort IScanDataProvider.SerialPortSettings {
            get { return _cs.ComPort; }
            set { _cs.ComPort = value; }
        }

        /// <summary>
        /// True only while a drive with the configured label is mounted; no serial port is opened.
        /// </summary>
        public bool TestDataPort() {
            return DriveLetter().Length > 0;
        }

        private static void SerialDataChanged(object sender, ScanEventArgs e) { }
        private static void PortDataChanged(object sender, PortEventArgs e) { }

        /// <summary>
        /// The overload without a worker is not supported and always throws with the
        /// PermTesterNotSupported message.
        /// </summary>
        public void DownLoadData(bool appendData) {
            throw new Exception(Strings.PermTesterNotSupported);
        }

        /// <summary>
        /// Reports progress by reusing one ScanEventArgs: step 1 at the start, step 2 while
        /// reading, and a 3-then-2 pulse after each file; when appendData is false, Scans is
        /// cleared first.
        /// </summary>
        public void DownLoadData(bool appendData, BackgroundWorker worker) {
            if (!appendData) {
                Scans = new List<ScanDataConversion>();
            }
            ScanEventArgs scanObj = new ScanEventArgs() { ScannerType = ScannerType };
            OnProcessedDataChange(ScannerType, scanObj);
            scanObj.ProcessNumber = 1;
            worker.ReportProgress(0, scanObj);

            _cs.ScanMarker = "ACK";
            _cs.ScannerType = ScannerTypeEnum.Cytenia;
            worker.ReportProgress(0, scanObj);
            
            scanObj.ProcessNumber = 2;
            // A cancel here returns before any file is read, so a non-append call leaves Scans
            // empty.
            if (CancelFlag) {
                return;
            }

            string path = Settings.Default.Cytenia_FilePath;
            string[] fileTypeList = InfoHeaderData.ScanType.Equals("P") ? Settings.Default.Cytenia_PermFileType.Split(';') : Settings.Default.Cytenia_MoistureFileType.Split(';');
            List<string> filesToRead = new List<string>();
            foreach (var sFileExt in fileTypeList) {
                string fileExt = sFileExt;
                // The comparison ignores case, and only ".mdr" gets a prefix: scan type "P"
                // searches "*p.mdr" and any other type searches "*m.mdr".
                if (sFileExt.ToLower().Equals(".mdr")) {
                    fileExt = (InfoHeaderData.ScanType.Equals("P") ? "p" : "m") + sFileExt;
                }
                // A missing folder or failed lookup for one extension is swallowed, so that type
                // adds no files; with no files at all, no scan is added and no error is raised.
                try {
                    string[] files = Directory.GetFiles(path, "*" + fileExt);
                    filesToRead.AddRange(files);
                }catch (Exception){}
            }

            // Sorting by full path fixes the order in which scans are added, and so their names
            // and indices.
            filesToRead.Sort();
            scanObj.ScanData = new ScanDataConversion(ScannerType, "", false);
            scanObj.Message = Strings.ReadingData;
            worker.ReportProgress(0, scanObj);
            if (filesToRead.Any()) {
                foreach (string fileToRead in filesToRead) {
                    string scanIdentifier = "";
                    string extension = Path.GetExtension(fileToRead);
                    // Uppercasing the extension makes the ".HUM" and ".PERM" checks ignore case;
                    // any other extension goes to ParseScanData with its text unchanged.
                    if (extension != null)
                        scanIdentifier = extension.ToUpper();

                    using (StreamReader sr = new StreamReader(fileToRead)) {
                        StringBuilder scanBuffer = new StringBuilder(sr.ReadToEnd());
                        if (scanIdentifier.Equals(".HUM")) {
                            scanBuffer = ParseHumScanData(scanBuffer);
                        }

                        if (scanIdentifier.Equals(".PERM")) {
                            scanBuffer = ParsePermScanData(scanBuffer);
                        }
                        // A DataException or other error thrown here leaves DownLoadData and skips
                        // the remaining files; the using block still closes the reader.
                        ParseScanData(scanBuffer);
                    }
                    scanObj.ProcessNumber = 3;
                    worker.ReportProgress(0, scanObj);
                    scanObj.ProcessNumber = 2;
                    worker.ReportProgress(0, scanObj);

                    // Cancellation is checked only after a file is complete, so a file that has
                    // started is always fully added.
                    if (CancelFlag) {
                        break;
                    }
                }
            }
            scanObj.Message = "";
            worker.ReportProgress(0, scanObj);
        }

        /// <summary>
        /// Only lines after the first line containing the perm trigger text are data, since read is
        /// set after the check. Each is "pressure;perm;trigger", parsed with current-culture number
        /// rules. A FormatException skips the rest of that line, but values already added from it
        /// stay. For example "1.2;3.4;0" adds 1.2, 3.4 and 0; scan type "P" returns the perm column
        /// and any other type the pressure column.
        /// </summary>
        private StringBuilder ParsePermScanData(StringBuilder scanBuffer) {
            List<string> scanPoints = Regex.Split(scanBuffer.ToString(), "\r\n").ToList();
            bool read = false;
            ScanData scan = new ScanData();
            foreach (var point in scanPoints) {
                if (read && point.Trim().Length > 0) {
                    try {
                        string[] fields = point.Split(new [] { ';' });
                        scan.Press.Add(Convert.ToSingle(fields[0]));
                        if (fields.Length > 1) {
                            scan.Perm.Add(Convert.ToSingle(fields[1]));
                        }
                        if (fields.Length > 2) {
                            scan.Trigger.Add(Convert.ToSingle(fields[2]));
                        }
                    }catch (FormatException) {}

                }
                if (point.IndexOf(Settings.Default.Cytenia_PermTriggerText, System.StringComparison.Ordinal) > -1) {
                    read = true;
                }
            }

            return InfoHeaderData.ScanType.Equals("P") ? scan.Perm.ArrayToStringBuilder() : scan.Press.ArrayToStringBuilder();
        }

        /// <summary>
        /// Same layout as the perm file, with temperature as the second field, and lines that fail
        /// to parse are skipped the same way; scan type "T" returns temperature, otherwise
        /// pressure.
        /// </summary>
        private StringBuilder ParseHumScanData(StringBuilder scanBuffer) {
            List<string> scanPoints = Regex.Split(scanBuffer.ToString(), "\r\n").ToList();
            bool read = false;
            ScanData scan = new ScanData();
            foreach (var point in scanPoints) {
                if (read && point.Trim().Length > 0) {
                    try {
                        string[] fields = point.Split(new [] { ';' });
                        scan.Press.Add(Convert.ToSingle(fields[0]));
                        if (fields.Length > 1) {
                            scan.Temperature.Add(Convert.ToSingle(fields[1]));
                        }
                        if (fields.Length > 2) {
                            scan.Trigger.Add(Convert.ToSingle(fields[2]));
                        }
                    }catch (FormatException) {}
                }
                // Uses its own trigger setting; as in the perm parser, the trigger line itself is
                // never read as data.
                if (point.IndexOf(Settings.Default.Cytenia_HumTriggerText, StringComparison.Ordinal) > -1) {
                    read = true;
                }
            }

            return InfoHeaderData.ScanType.Equals("T") ? scan.Temperature.ArrayToStringBuilder() : scan.Press.ArrayToStringBuilder();
        }

        /// <summary>
        /// Reads "&lt;ScannerType&gt;.txt" from the current directory, not from ScanDataPath. It
        /// splits the text on '#', keeps chunks longer than three characters and drops each kept
        /// chunk's last character. Headings and positions are taken in order, so GraphHeading and
        /// Position need an entry for every kept chunk. The query is evaluated lazily, one item per
        /// Add, so each Index equals the list count at that moment and the indices run in sequence.
        /// </summary>
        public void LoadScanData(bool appendData) {
            if (!appendData) {
                Scans = new List<ScanDataConversion>();
            }

            string fileName = ScannerType + ".txt";
            FileInfo dataFile = new FileInfo(fileName);
            if (!dataFile.Exists) {
                return;
            } 
            StreamReader sr = new StreamReader(fileName);
            var buffer = sr.ReadToEnd();
            sr.Close();
            int headingIndex = 0;
            foreach (ScanDataConversion newScan in from stringData in buffer.Split('#') 
                                                      where stringData.Length > 3 
                                                      select new ScanDataConversion(ScannerType, stringData.Remove(stringData.Length - 1)) { 
                                                          HeaderData = {
                                                                          Name = GraphHeading[headingIndex],
                                                                          PositionNumber = Position[headingIndex++],
                                                                          UnitType = Units
                                                                                 },
                                                          Index = Scans.Count
                                                      }) {
                Scans.Add(newScan);
            }
        }

        public void LoadXmlScanData(bool appendData) {
            if (!appendData) {
                Scans = new List<ScanDataConversion>();
            }

            // Unlike the text loader, this reads from ScanDataPath, for example
            // "<ScanDataPath>/Cytenia.xml".
            string fileName = Path.Combine(ScanDataPath, ScannerType.ToString()) + ".xml";
            FileInfo dataFile = new FileInfo(fileName);
            if (!dataFile.Exists) {
                return;
            }
            var xmlData = new XmlData();
            foreach (ScanDataConversion newScan in from data in xmlData.DeserializeObject(fileName).ScanDataList 
                                                   where data.StrScanData.Length > 3 
                                                   select new ScanDataConversion(ScannerType, data.StrScanData) { 
                                                       HeaderData = {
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
                                                   }) {
                Scans.Add(newScan);
            }
        }

        /// <summary>
        /// Expects the layout from ArrayToStringBuilder. For "1.5\r\n2.5\r\n0000,00", cutting at
        /// the last comma gives "1.5\r\n2.5\r\n0000". The last '\n' is at 9, and Substring(0, 8)
        /// also drops the '\r' before it, leaving "1.5\r\n2.5". That splits into two points and
        /// passes the check. A buffer with no comma or no '\n' throws ArgumentOutOfRangeException
        /// before the DataException checks are reached.
        /// </summary>
        private void ParseScanData(StringBuilder buffer) {
            string scanData = buffer.ToString();
            int lastPos = scanData.LastIndexOf(',');
            scanData = scanData.Substring(0, lastPos);
            lastPos = scanData.LastIndexOf('\n');
            scanData = scanData.Substring(0, lastPos - 1);
            List<string> points = Regex.Split(scanData, "\r\n").ToList();
            // A file with fewer than two values is rejected.
            if (points.Count < 2) {
                throw new DataException("\nInvalid Data or No Scans Found");
            }
            try {
                if (scanData.Length > 0) {
                    // Scans are named by their position, such as "scan0" and "scan1", and ScanType
                    // is set to "M" whatever the provider's scan type is.
                    ScanDataConversion newScan = new ScanDataConversion( ScannerType, points.ToArray()) {
                        HeaderData = {
                                         Name = string.Format("scan{0}", Scans.Count),
                                         UnitType = Units
                                     },
                        ScanType = "M",
                        Index = Scans.Count
                    };
                    Scans.Add(newScan);
                }
            } catch {
                throw new DataException("\nInvalid Data or No Scans Found");
            }
        }

        /// <summary>
        /// ISO-8859-1 maps each byte to the character with the same code, so 0xE9 becomes 'é'.
        /// </summary>
        public static char Chr(byte src) {
            return Encoding.GetEncoding("iso-8859-1").GetChars(new[] { src })[0];
        }
        /// <summary>
        /// Port discovery is not supported by this provider and always throws.
        /// </summary>
        void IFindComport.FindComportProcess() {
            throw new NotSupportedException();
        }
        #endregion
    }
}
