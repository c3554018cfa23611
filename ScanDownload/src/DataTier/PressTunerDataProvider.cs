/*
 * Drives the press tuner over a serial port. It opens the port, drains old input and waits for the
 * scanner button, then collects text until a chunk contains 'E' or a quiet read comes after the
 * configured timeout. DownLoadData saves the raw text through PersistBinaryData and parses it into
 * scans. ParseScanData picks between a dotted record layout and a newer layout split on 'Z'. Port
 * values live in the application settings; they are copied onto the SerialPort when
 * SerialPortSettings is read and copied back when it is set. DataPart holds an average, a standard
 * deviation and their percent ratio.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using ScanDownload.Properties;

namespace ScanDownload.DataTier
{
    public class PressTunerDataProvider : DataProviderFactory, IScanDataProvider
    {
        /// <summary>
        /// Port and scanner settings handed to SetComport; the constructor and DownLoadData put the
        /// settings-loaded port into it before the port is opened.
        /// </summary>
        private readonly ComportSettings _cs = new ComportSettings();

        /// <summary>
        /// Reading SerialPortSettings loads the stored values onto Cs.ComPort and returns that
        /// port, which goes into _cs before SetComport receives it.
        /// </summary>
        public PressTunerDataProvider(string scanDataPath)
            : base(scanDataPath)
        {
            _cs.ScannerType = Enums.ScannerTypeEnum.PressTuner;
                    _cs.ComPort = SerialPortSettings;
            SetComport(_cs);
            ScannerType = Enums.ScannerTypeEnum.PressTuner;
            PortData += PortDataChanged;
            ScannerMessage = Settings.Default.PressTuner_ScannerMessage;
        }
        /// <summary>
        /// Each try copies one stored value onto the port. When the port rejects it, the catch
        /// writes the port's current value back into the settings, so a rejected stored value is
        /// replaced by the port's own. A rejected ReceivedBytesThreshold is ignored, and the
        /// encoding is set to Encoding.Default on every read.
        /// </summary>
        SerialPort IScanDataProvider.SerialPortSettings
        {
            get
            {
                try
                {
                    _cs.ComPort.PortName = Settings.Default.PressTuner_PortName;
                }
                catch
                {
                    Settings.Default.PressTuner_PortName = _cs.ComPort.PortName;
                }
                try
                {
                    _cs.ComPort.BaudRate = Settings.Default.PressTuner_BaudRate;
                }
                catch
                {
                    Settings.Default.PressTuner_BaudRate = _cs.ComPort.BaudRate;
                }
                try
                {
                    _cs.ComPort.Parity = Settings.Default.PressTuner_Parity;
                }
                catch
                {
                    Settings.Default.PressTuner_Parity = _cs.ComPort.Parity;
                }
                try
                {
                    _cs.ComPort.DataBits = Settings.Default.PressTuner_DataBits;
                }
                catch
                {
                    Settings.Default.PressTuner_DataBits = _cs.ComPort.DataBits;
                }
                _cs.ComPort.Encoding = Encoding.Default;
                try
                {
                    _cs.ComPort.StopBits = Settings.Default.PressTuner_StopBits;
                }
                catch
                {
                    Settings.Default.PressTuner_StopBits = _cs.ComPort.StopBits;
                }
                try
                {
                    _cs.ComPort.Handshake = Settings.Default.PressTuner_Handshake;
                }
                catch
                {
                    Settings.Default.PressTuner_Handshake = _cs.ComPort.Handshake;
                }
                _cs.ComPort.ReadBufferSize = Settings.Default.PressTuner_ReadBufferSize;
                _cs.ComPort.RtsEnable = Settings.Default.PressTuner_RtsEnable;
                _cs.ComPort.DtrEnable = Settings.Default.PressTuner_DtrEnable;
                try
                {
                    _cs.ComPort.ReceivedBytesThreshold = Settings.Default.PressTuner_ReceivedBytesThreshold;
                }
                catch
                {
                }
                return _cs.ComPort;
            }
            // Copies the given port's values into the settings but, unlike the public property,
            // does not call Save.
            set
            {
                _cs.ComPort = value;
                Settings.Default.PressTuner_PortName = _cs.ComPort.PortName;
                Settings.Default.PressTuner_BaudRate = _cs.ComPort.BaudRate;
                Settings.Default.PressTuner_Parity = _cs.ComPort.Parity;
                Settings.Default.PressTuner_DataBits = _cs.ComPort.DataBits;
                Settings.Default.PressTuner_StopBits = _cs.ComPort.StopBits;
                Settings.Default.PressTuner_Handshake = _cs.ComPort.Handshake;
                Settings.Default.PressTuner_ReadBufferSize = _cs.ComPort.ReadBufferSize;
                Settings.Default.PressTuner_RtsEnable = _cs.ComPort.RtsEnable;
                Settings.Default.PressTuner_DtrEnable = _cs.ComPort.DtrEnable;
                try
                {
                    Settings.Default.PressTuner_ReceivedBytesThreshold = _cs.ComPort.ReceivedBytesThreshold;
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// A serial scanner has no drive, so none is found: returns an empty string, the same
        /// not-found value as the file scanners.
        /// </summary>
        public string DriveLetter()
        {
            return "";
        }

        /// <summary>
        /// Without a worker no button test runs; this overload always returns false.
        /// </summary>
        public bool TestDataPort()
        {
            return false;
        }

        /// <summary>
        /// Opens the port, drains stale input, then waits for the user to press the scanner button.
        /// Returns true once a chunk containing 'E' arrives. The port is
        /// always closed.
        /// </summary>
        public bool TestDataPort(BackgroundWorker worker)
        {
            var rval = false;
            try
            {

                var e = new Events.ScanEventArgs {ScannerType = ScannerType};
                OnProcessedDataChange(ScannerType, e);

                e.ProcessNumber = 1;
                worker.ReportProgress(0, e);
                Thread.Sleep(250);
                _cs.ScanMarker = "P";
                _cs.ScannerType = Enums.ScannerTypeEnum.PressTuner;
                OpenSerialPort();
                Thread.Sleep(500);
                worker.ReportProgress(0, e);
                string buffer;
                var counter = 0;
                // Reads in 500 ms steps until a read is empty, cancel is set or 20 reads are made,
                // so draining old output takes at most about 10 seconds.
                do
                {
                    buffer = Port.ReadExisting();
                    Thread.Sleep(500);
                    counter++;
                } while (buffer.Length>0 && !CancelFlag && counter<20);
                e.ProcessNumber = 2;
                if (!CancelFlag)
                {
                    // The driver buffer is discarded and read once more, so the wait below starts
                    // with no leftover bytes.
                    Port.DiscardInBuffer();
                    Port.ReadExisting();

                    // The deadline is PressTunerTimeout seconds in ticks: a setting of 30 gives 30
                    // × 10,000,000 = 300,000,000 ticks from now.
                    var timeout = DateTime.Now.Ticks + (Settings.Default.PressTunerTimeout * TimeSpan.TicksPerSecond);
                    e.ScanData = new ScanDataConversion(ScannerType, "", false);
                    e.Message = Strings.PressButtonMessage;
                    worker.ReportProgress(0, e);
                    do
                    {
                        Thread.Sleep(500);
                        buffer = Port.ReadExisting();
                        // Only the newest chunk goes into RawData for the progress report.
                        e.ScanData.RawData = buffer;
                        e.ProcessNumber = 3;
                        worker.ReportProgress(0, e);
                        // Whole seconds left, truncated toward zero; it turns negative while data
                        // keeps arriving past the deadline.
                        var timeremaining = (int)((timeout - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond);
                        e.ScanData.Seconds = timeremaining;

                        if (buffer.Length > 0)
                        {
                            e.Message = Strings.ReadingData;
                            // An 'E' anywhere in the chunk, its first character too, ends the test.
                            if (buffer.IndexOf("E", StringComparison.Ordinal) > -1)
                            {
                                rval = true;
                                break;//could be another scan
                            }
                        }
                        e.ProcessNumber = 2;
                        worker.ReportProgress(0, e);
                        // The deadline ends the wait only on an empty read; a chunk arriving after
                        // it keeps the loop going.
                        if (buffer.Length <= 0 && (DateTime.Now.Ticks >= timeout))
                        {
                            break;
                        }
                    } while (!CancelFlag);
                    e.Message = "";
                    worker.ReportProgress(0, e);
                }
            }
            finally
            {
                // The port is closed even when a read throws or cancel is set.
                CloseSerialPort();
            }

            return rval;
        }
        private static void PortDataChanged(object sender, Events.PortEventArgs e)
        {
        }

        /// <summary>
        /// Same load and store as the interface property, but working on Cs.ComPort; its setter
        /// also saves the settings.
        /// </summary>
        public SerialPort SerialPortSettings
        {
            get
            {
                try
                {
                    Cs.ComPort.PortName = Settings.Default.PressTuner_PortName;
                }
                catch
                {
                    Settings.Default.PressTuner_PortName = Cs.ComPort.PortName;
                }
                try
                {
                    Cs.ComPort.BaudRate = Settings.Default.PressTuner_BaudRate;
                }
                catch
                {
                    Settings.Default.PressTuner_BaudRate = Cs.ComPort.BaudRate;
                }
                try
                {
                    Cs.ComPort.Parity = Settings.Default.PressTuner_Parity;
                }
                catch
                {
                    Settings.Default.PressTuner_Parity = Cs.ComPort.Parity;
                }
                try
                {
                    Cs.ComPort.DataBits = Settings.Default.PressTuner_DataBits;
                }
                catch
                {
                    Settings.Default.PressTuner_DataBits = Cs.ComPort.DataBits;
                }
                Cs.ComPort.Encoding = Encoding.Default;
                try
                {
                    Cs.ComPort.StopBits = Settings.Default.PressTuner_StopBits;
                }
                catch
                {
                    Settings.Default.PressTuner_StopBits = Cs.ComPort.StopBits;
                }
                try
                {
                    Cs.ComPort.Handshake = Settings.Default.PressTuner_Handshake;
                }
                catch
                {
                    Settings.Default.PressTuner_Handshake = Cs.ComPort.Handshake;
                }
                Cs.ComPort.ReadBufferSize = Settings.Default.PressTuner_ReadBufferSize;
                Cs.ComPort.RtsEnable = Settings.Default.PressTuner_RtsEnable;
                Cs.ComPort.DtrEnable = Settings.Default.PressTuner_DtrEnable;
                try
                {
                    Cs.ComPort.ReceivedBytesThreshold = Settings.Default.PressTuner_ReceivedBytesThreshold;
                }
                catch
                {
                }
                return Cs.ComPort;
            }
            set
            {
                Cs.ComPort = value;
                Settings.Default.PressTuner_PortName = Cs.ComPort.PortName;
                Settings.Default.PressTuner_BaudRate = Cs.ComPort.BaudRate;
                Settings.Default.PressTuner_Parity = Cs.ComPort.Parity;
                Settings.Default.PressTuner_DataBits = Cs.ComPort.DataBits;
                Settings.Default.PressTuner_StopBits = Cs.ComPort.StopBits;
                Settings.Default.PressTuner_Handshake = Cs.ComPort.Handshake;
                Settings.Default.PressTuner_ReadBufferSize = Cs.ComPort.ReadBufferSize;
                Settings.Default.PressTuner_RtsEnable = Cs.ComPort.RtsEnable;
                Settings.Default.PressTuner_DtrEnable = Cs.ComPort.DtrEnable;
                try
                {
                    Settings.Default.PressTuner_ReceivedBytesThreshold = Cs.ComPort.ReceivedBytesThreshold;
                }
                catch
                {
                }
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Downloading needs a BackgroundWorker; this overload always throws.
        /// </summary>
        public void DownloadData(bool appendData)
        {
            throw new Exception(Strings.PressTunerNotSupported);
        }

        /// <summary>
        /// Full download: drain old input, wait for the button, collect chunks until one contains
        /// 'E', then save and parse the raw text. The port is closed on
        /// every path.
        /// </summary>
        public void DownLoadData(bool appendData, BackgroundWorker worker)
        {
            try
            {
                // The stored settings are reloaded onto the port before each download, so values
                // changed since construction take effect.
                _cs.ComPort = SerialPortSettings;
                if (!appendData)
                {
                    Scans = new List<ScanDataConversion>();
                }

                var e = new Events.ScanEventArgs {ScannerType = ScannerType};
                OnProcessedDataChange(ScannerType, e);

                e.ProcessNumber = 1;
                worker.ReportProgress(0, e);
                Thread.Sleep(250);
                _cs.ScanMarker = "P";
                _cs.ScannerType = Enums.ScannerTypeEnum.PressTuner;
                OpenSerialPort();
                Thread.Sleep(500);
                worker.ReportProgress(0, e);
                string buffer;
                // Unlike the button test, this drain has no pause and no read limit. ReadExisting
                // returns at once, so the loop ends at the first read that finds nothing buffered.
                do
                {
                    buffer = Port.ReadExisting();
                } while (buffer.Length>0 && !CancelFlag);
                e.ProcessNumber = 2;
                if (!CancelFlag)
                {
                    Port.DiscardInBuffer();
                    Port.ReadExisting();
                    // Every non-empty chunk is appended here; this text is what gets saved and
                    // parsed.
                    var received = "";
                    var timeout = DateTime.Now.Ticks + (Settings.Default.PressTunerTimeout * TimeSpan.TicksPerSecond);
                    e.ScanData = new ScanDataConversion(ScannerType, "", false);
                    e.Message = Strings.PressButtonMessage;
                    worker.ReportProgress(0, e);
                    do
                    {
                        Thread.Sleep(500);
                        buffer = Port.ReadExisting();
                        // RawData carries only the newest chunk; the full text builds up in
                        // received.
                        e.ScanData.RawData = buffer;
                        e.ProcessNumber = 3;
                        worker.ReportProgress(0, e);
                        var timeremaining = (int)((timeout - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond);
                        e.ScanData.Seconds = timeremaining;

                        if (buffer.Length > 0)
                        {
                            e.Message = Strings.ReadingData;
                            // Chunks are collected in received, while the 'E' test looks only at
                            // the newest chunk.
                            received = received + buffer;
                            if (buffer.IndexOf("E", StringComparison.Ordinal) > -1)
                            {
                                break;//could be another scan
                            }
                        }
                        e.ProcessNumber = 2;
                        worker.ReportProgress(0, e);
                        if (buffer.Length <= 0 && (DateTime.Now.Ticks >= timeout))
                        {
                            break;
                        }
                    } while (!CancelFlag);
                    e.Message = "";
                    worker.ReportProgress(0, e);
                    // A cancelled download saves and parses nothing; the finally block still
                    // closes the port.
                    if (CancelFlag)
                    {
                        return;
                    }
                    // The raw text is saved before parsing, so it is kept even when ParseScanData
                    // throws.
                    PersistBinaryData(received);
                    ParseScanData(received);
                }
            }
            finally
            {
                CloseSerialPort();
            }
        }
        /// <summary>
        /// Reads a fixed text file and runs it through ParseScanData, adding its scans without
        /// clearing Scans.
        /// </summary>
        public void TestScanData()
        {
            string buffer;
            using (var sr = new StreamReader("C:\\Users\\scanuser\\Documents\\Scan Data\\Scans\\buffer.txt"))
            {
                buffer = sr.ReadToEnd();
            }
            ParseScanData(buffer);
        }
        /// <summary>
        /// Reads "&lt;ScannerType&gt;.txt" from the working directory, skips '#'-separated pieces
        /// of three characters or fewer and drops the last character of each kept piece. ctr moves
        /// only for kept pieces, so GraphHeading and Position need one entry per kept piece. No
        /// unit is set here.
        /// </summary>
        public void LoadScanData(bool appendData)
        {
            if (!appendData)
            {
                Scans = new List<ScanDataConversion>();
            }
            var filename = string.Format("{0}.txt", ScannerType);
            var finfo = new FileInfo(filename);
            if (finfo.Exists)
            {
                var sr = new StreamReader(filename);
                var buffer = sr.ReadToEnd();
                sr.Close();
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
                                   HeaderData = {Name = GraphHeading[ctr], PositionNumber = Position[ctr++]},
                                   Index = Scans.Count
                               };
                    Scans.Add(scan);
                }
            }
        }

        /// <summary>
        /// Copies every XML record with more than three characters of data from
        /// "&lt;ScannerType&gt;.xml" under ScanDataPath, keeping the stored header fields.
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
                                                                                                                TimeStamp = data.HeaderData.TimeStamp
                                                                                                            },
                                                                                                            ScannerType = data.ScannerType,
                                                                                                            ScanType = data.ScanType,
                                                                                                            Index = Scans.Count
                                                                                                        });
            // The Select is deferred, so each Index reads Scans.Count after the previous Add and
            // the indexes continue from the current count.
            foreach (var scan in conversions)
            {
                Scans.Add(scan);
            }

        }

        /// <summary>
        /// Text containing "00# F" goes to the newer parser. Otherwise the text must contain "SA",
        /// or a DataException is thrown.
        /// </summary>
        private void ParseScanData(string buffer)
        {
            if (buffer.Contains("00# F"))
            {
                ParseScanDataNewFormat(buffer, "");
                return;
            }
            // The text after "SA" is rebuilt behind a "PA" prefix.
            var strLine = new StringBuilder("PA");
            var i = buffer.IndexOf("SA", StringComparison.Ordinal);
            if (i > -1)
            {
                strLine.Append(buffer.Substring(i + 2));
                i = strLine.ToString().IndexOf("PM", StringComparison.Ordinal);
                if (i > -1)
                {
                    // Removes from "PM" up to, not including, the last character.
                    strLine.Remove(i, strLine.Length - i - 1);
                }
                // For "..SA.x\r.yPM9\r" the text becomes "PA.x\r.yPM9\r", then "PA.x\r.y\r" after
                // the PM cut, and "PA.x.y" once carriage returns go.
                strLine.Replace("\r", "");
                // The fixed literal is removed wherever it appears; a leading '.' left after that
                // is dropped so the first split piece is not empty.
                strLine.Replace("PA1300B1000G0000", "");
                if (strLine[0].CompareTo('.') == 0)
                {
                    strLine.Remove(0, 1);
                }
            }
            else
            {
                throw new Exceptions.DataException("\nInvalid Data Read - Can Not Find Start Of Scans");
            }

            // Records are separated by '.'; each one becomes a scan.
            var scans = strLine.ToString().Split('.');
            try
            {
                for (var j = 0; j < scans.GetLength(0); j++)
                {
                    // Each record starts with a 13-character header. A record shorter than 13
                    // characters is a data error.
                    scans[j] = scans[j].Substring(13);
                }

                for (var k = 0; k < scans.GetLength(0); k++)
                {
                    // A record is read in four-character groups and a tail shorter than four is
                    // ignored. For "001200349999ab" the groups are 0012, 0034 and 9999; 9999 is
                    // left out, so the scan holds 12 and 34. Groups that are not numbers are
                    // skipped.
                    var scanLength = scans[k].Length / 4;
                    var scanData = new List<float>();
                    for (var j = 0; j < scanLength; j++)
                    {
                        try
                        {
                            var val = Convert.ToInt32(scans[k].Substring(j * 4, 4));
                            if (val != 9999)
                            {
                                scanData.Add(val);
                            }
                        }
                        catch
                        {
                            // ignored
                        }

                    }
                    // Each record becomes a scan named scan<n> with index n = Scans.Count and type
                    // "M", even when no value survived.
                    var scan = new ScanDataConversion(Scans.Count, string.Format("scan{0}", Scans.Count), ScannerType, scanData.ToArray(), "M");
                    Scans.Add(scan);
                }
            }
            catch
            {
                throw new Exceptions.DataException("\nInvalid Data or No Scans Found");
            }

            // The count is checked only after the scans are added, so with a single record that
            // scan is already in Scans when this throws.
            if (scans.GetLength(0) < 2)
                throw new Exceptions.DataException("\nInvalid Data or No Scans Found");
        }
        /// <summary>
        /// Data starts four characters after "00#", scans are separated by 'Z', and the text after
        /// the last 'Z' is not read as a scan. When the first piece ends in '#', data up to its
        /// first 'Z' is appended to it; the empty string passed by ParseScanData adds nothing.
        /// </summary>
        private void ParseScanDataNewFormat(string buffer, string data)
        {
            var i = buffer.IndexOf("00#", StringComparison.Ordinal);
            if (i > -1 && buffer.Length > 4)
            {
                buffer = buffer.Substring(i+4);
            }
            var scans = buffer.Split('Z');
            if (scans.Any() && scans[0].Trim().EndsWith("#") && data != null)
            {
                i = data.IndexOf("Z", StringComparison.Ordinal);
                if (i > -1)
                {
                    data = data.Substring(0,i);
                    scans[0] = scans[0] + data;
                }
            }
            try
            {
                for (var j = 0; j < scans.GetLength(0) - 1; j++)
                {
                    // Lines are split on '\r' only and keep a leading '\n', which Convert.ToInt32
                    // accepts as white space, so "\n12" gives 12. Reading stops at a line with
                    // 'V', lines with '#' are skipped and unparsable lines are ignored. After the
                    // prefix, "F\r\n12\r\n34\r\nZ\r\n56\r\nZ" yields the scans [12, 34] and [56].
                    var strs = scans[j].Split('\r');
                    var scanData = new List<float>();
                    for (var k = 0; k < strs.GetLength(0); k++)
                    {
                        if (strs[k].Contains("V"))
                        {
                            break;
                        }
                        if (!strs[k].Contains("#"))
                        {
                            try
                            {
                                var val = Convert.ToInt32(strs[k]);
                                scanData.Add(val);
                            }
                            catch
                            {
                                // ignored
                            }
                        }
                    }
                    var scan = new ScanDataConversion(Scans.Count, string.Format("scan{0}", Scans.Count), ScannerType, scanData.ToArray(), "M");
                    Scans.Add(scan);
                }
            }
            catch
            {
                throw new Exceptions.DataException("\nInvalid Data or No Scans Found");
            }

            // Without any 'Z' there is a single piece, no scan is built and this throws.
            if (scans.GetLength(0) < 2)
                throw new Exceptions.DataException("\nInvalid Data or No Scans Found");
        }
        /// <summary>
        /// Maps a byte to the ISO-8859-1 character with the same code point, so 0x41 gives 'A'.
        /// </summary>
        public static char Chr(byte src)
        {
            return Encoding.GetEncoding("iso-8859-1").GetChars(new[] { src })[0];
        }
    }
    /// <summary>
    /// Holds a start point with an average and a standard deviation; Var derives a percentage from
    /// the last two.
    /// </summary>
    class DataPart
    {
        #region Constructor
        internal DataPart()
        { }
        internal DataPart(int startPoint)
        {
            StartPoint = startPoint;
        }
        #endregion

        #region Public Properties
        public int StartPoint { get; set; }

        public double Average { get; set; }

        public double StDev { get; set; }

        /// <summary>
        /// Standard deviation as a percent of the average: StDev 2 and Average 50 give 4. An
        /// average within Epsilon of zero returns 0 instead of being divided by.
        /// </summary>
        public double Var
        {
            get
            {
                if (Math.Abs(Average - 0) > Epsilon)
                {
                    return StDev / Average * 100;
                }
                return 0;
            }
        }
        /// <summary>
        /// Tolerance below which Average counts as zero in Var.
        /// </summary>
        private const double Epsilon = 1e-05;
        #endregion


    }
}
