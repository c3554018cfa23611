/*
 * Reads scan data from a JetMem scanner over a serial port into the provider's Scans list, or
 * reloads earlier scans from text or XML files. Port settings flow from stored application
 * settings into a shared SerialPort object, and a stored value the port rejects is overwritten
 * with the port's current value. TestDataPort and DownLoadData follow the same sequence: report
 * progress, open the port, drain pending input, then poll every half second. Polling stops when a
 * chunk contains "E", when the timeout passes during a quiet poll, or on CancelFlag, and the port
 * is closed in a finally block.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using ScanDownload.Events;
using ScanDownload.Exceptions;
using ScanDownload.Enums;
using ScanDownload.Properties;

namespace ScanDownload.DataTier
{
    /// <summary>
    /// Port handling comes from inherited members: OpenSerialPort, CloseSerialPort, Port,
    /// CancelFlag and Scans are used here but declared elsewhere.
    /// </summary>
    public class JetMemDataProvider : DataProviderFactory, IScanDataProvider
    {
        /// <summary>
        /// _cs is the settings object handed to SetComport; the explicit interface property and
        /// both serial methods read and change it.
        /// </summary>
        private readonly ComportSettings _cs = new ComportSettings();

        public JetMemDataProvider(string scanDataPath)
            : base(scanDataPath)
        {
            _cs.ScannerType = ScannerTypeEnum.JetMem;
            // The public SerialPortSettings getter fills Cs.ComPort from settings and returns it,
            // so after this line _cs.ComPort and Cs.ComPort refer to the same SerialPort object.
            _cs.ComPort = SerialPortSettings;
            SetComport(_cs);
            ScannerType = ScannerTypeEnum.JetMem;
            // All three handlers are empty, so these subscriptions have no visible effect;
            // TimeChanged reuses the ScanEventArgs handler.
            SerialData += SerialDataChanged;
            PortData += PortDataChanged;
            TimeChanged += SerialDataChanged;
            ScannerMessage = Settings.Default.JetMem_ScannerMessage;
        }

        #region IScanDataProvider Members

        SerialPort IScanDataProvider.SerialPortSettings
        {
            get
            {
                // Each stored value is applied in its own try; if the SerialPort rejects it, the
                // catch copies the port's current value back into settings, so an invalid stored
                // baud rate is replaced by the port's present rate. These writes stay in memory
                // and are not saved here.
                try
                {
                    _cs.ComPort.PortName = Settings.Default.JetMem_PortName;
                }
                catch
                {
                    Settings.Default.JetMem_PortName = _cs.ComPort.PortName;
                }
                try
                {
                    _cs.ComPort.BaudRate = Settings.Default.JetMem_BaudRate;
                }
                catch
                {
                    Settings.Default.JetMem_BaudRate = _cs.ComPort.BaudRate;
                }
                try
                {
                    _cs.ComPort.Parity = Settings.Default.JetMem_Parity;
                }
                catch
                {
                    Settings.Default.JetMem_Parity = _cs.ComPort.Parity;
                }
                try
                {
                    _cs.ComPort.DataBits = Settings.Default.JetMem_DataBits;
                }
                catch
                {
                    Settings.Default.JetMem_DataBits = _cs.ComPort.DataBits;
                }
                // Encoding.Default is the system's ANSI code page, so text returned by
                // ReadExisting is decoded through it.
                _cs.ComPort.Encoding = System.Text.Encoding.Default;
                try
                {
                    _cs.ComPort.StopBits = Settings.Default.JetMem_StopBits;
                }
                catch
                {
                    Settings.Default.JetMem_StopBits = _cs.ComPort.StopBits;
                }
                try
                {
                    _cs.ComPort.Handshake = Settings.Default.JetMem_Handshake;
                }
                catch
                {
                    Settings.Default.JetMem_Handshake = _cs.ComPort.Handshake;
                }
                // These three values are assigned without a fallback, so an out-of-range stored
                // value throws out of the getter.
                _cs.ComPort.ReadBufferSize = Settings.Default.JetMem_ReadBufferSize;
                _cs.ComPort.RtsEnable = Settings.Default.JetMem_RtsEnable;
                _cs.ComPort.DtrEnable = Settings.Default.JetMem_DtrEnable;
                // A rejected threshold is dropped silently and the port keeps its previous value;
                // unlike the other settings, nothing is written back.
                try
                {
                    _cs.ComPort.ReceivedBytesThreshold = Settings.Default.JetMem_ReceivedBytesThreshold;
                }
                catch
                {
                }
                return _cs.ComPort;
            }
            set
            {
                // Unlike the public property's setter, this one changes settings in memory without
                // calling Settings.Default.Save().
                _cs.ComPort = value;
                Settings.Default.JetMem_PortName = _cs.ComPort.PortName;
                Settings.Default.JetMem_BaudRate = _cs.ComPort.BaudRate;
                Settings.Default.JetMem_Parity = _cs.ComPort.Parity;
                Settings.Default.JetMem_DataBits = _cs.ComPort.DataBits;
                Settings.Default.JetMem_StopBits = _cs.ComPort.StopBits;
                Settings.Default.JetMem_Handshake = _cs.ComPort.Handshake;
                Settings.Default.JetMem_ReadBufferSize = _cs.ComPort.ReadBufferSize;
                Settings.Default.JetMem_RtsEnable = _cs.ComPort.RtsEnable;
                Settings.Default.JetMem_DtrEnable = _cs.ComPort.DtrEnable;
                try
                {
                    Settings.Default.JetMem_ReceivedBytesThreshold = _cs.ComPort.ReceivedBytesThreshold;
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
        /// Not used for JetMem
        /// </summary>
        public bool TestDataPort()
        {
            return false;
        }

        public bool TestDataPort(BackgroundWorker worker)
        {
            // found stays false on cancel and on timeout; an exception still propagates after the
            // finally block closes the port.
            bool found = false;
            try
            {
                // The same ScanEventArgs instance is reported at every step and changed between
                // reports, so a progress handler sees its latest state, not a snapshot.
                // ProcessNumber 1 marks opening, 2 waiting and 3 a fresh read.
                ScanEventArgs scan = new ScanEventArgs {ScannerType = ScannerType };
                OnProcessedDataChange(ScannerType, scan);
                scan.ProcessNumber = 1;
                worker.ReportProgress(0, scan);
                Thread.Sleep(250);

                _cs.ScanMarker = "P";
                _cs.ScannerType = ScannerTypeEnum.JetMem;
                OpenSerialPort();
                Thread.Sleep(500);
                worker.ReportProgress(0, scan);
                string strRead;
                // Drains input already waiting on the port; with no pause between reads, this loop
                // ends at the first empty read or on cancel.
                do
                {
                    strRead = Port.ReadExisting();
                } while (strRead.Length > 0 && !CancelFlag);
                scan.ProcessNumber = 2;
                if (!CancelFlag)
                {
                    // Clears both the driver buffer and the SerialPort's own buffer so only text
                    // sent after the prompt is examined.
                    Port.DiscardInBuffer();
                    Port.ReadExisting();
                    // JetMemTimeout is in seconds; for example, 30 gives 30 × 10,000,000 =
                    // 300,000,000 ticks from now.
                    long timeOut = DateTime.Now.Ticks + Settings.Default.JetMemTimeout * TimeSpan.TicksPerSecond; //seconds
                    scan.ScanData = new ScanDataConversion(ScannerType, "", false);
                    scan.Message = Strings.PressButtonMessage;
                    worker.ReportProgress(0, scan);
                    do
                    {
                        Thread.Sleep(500);
                        strRead = Port.ReadExisting();
                        scan.ScanData.RawData = strRead;
                        scan.ProcessNumber = 3;
                        worker.ReportProgress(0, scan);
                        // Remaining whole seconds for display; integer division truncates, so 12.7
                        // s left shows as 12, and the value can go negative once the deadline has
                        // passed.
                        int seconds = (int)(timeOut - DateTime.Now.Ticks) / (int)TimeSpan.TicksPerSecond;
                        scan.ScanData.Seconds = seconds;
                        if (strRead.Length > 0)
                        {
                            scan.Message = Strings.ReadingData;
                            // The test passes when "E" appears anywhere in a chunk, its first
                            // character too.
                            if (strRead.IndexOf("E", StringComparison.Ordinal) > -1)
                            {
                                found = true;
                                break;
                            }
                        }
                        scan.ProcessNumber = 2;
                        worker.ReportProgress(0, scan);
                        // A non-empty read skips the timeout test, so the deadline only ends the
                        // wait during a quiet half-second; continue still evaluates CancelFlag in
                        // the while condition.
                        if (strRead.Length > 0) continue;
                        if (DateTime.Now.Ticks >= timeOut) break;
                    } while (CancelFlag == false);
                    scan.Message = "";
                    worker.ReportProgress(0, scan);
                }
            }
            finally
            {
                // Closes the port on success, cancel and exception alike.
                CloseSerialPort();
            }
            return found;
        }

        void SerialDataChanged(object sender, ScanEventArgs e)
        {
        }

        void PortDataChanged(object sender, PortEventArgs e)
        {
        }
        /// <summary>
        /// Not used for JetMem
        /// </summary>
        /// <param name="appendData"></param>
        public void DownloadData(bool appendData)
        {
            // Only the overload taking a BackgroundWorker, spelled DownLoadData with a capital L,
            // downloads; this one always throws.
            throw new Exception(Strings.JetMemNotSupported);
        }

        /// <summary>
        /// Downloads scans after the user presses the device button, saves the raw text, then
        /// parses it into Scans. With appendData false Scans is replaced first, otherwise the new
        /// scans are added after the old ones.
        /// </summary>
        public void DownLoadData(bool appendData, BackgroundWorker worker)
        {
            try
            {
                // Re-reads the stored settings into the shared port object before the port is
                // opened.
                _cs.ComPort = SerialPortSettings;
                if (appendData == false)
                {
                    // Scans is cleared before the port opens, so with appendData false a cancelled
                    // or failed download leaves it empty.
                    Scans = new List<ScanDataConversion>();
                }
                ScanEventArgs scan = new ScanEventArgs {ScannerType = ScannerType};
                OnProcessedDataChange(ScannerType, scan);
                scan.ProcessNumber = 1;
                worker.ReportProgress(0, scan);
                Thread.Sleep(250);

                _cs.ScanMarker = "00# F";
                _cs.ScannerType = ScannerTypeEnum.JetMem;
                OpenSerialPort();
                Thread.Sleep(500);
                worker.ReportProgress(0, scan);
                string strRead;
                int checkLoop = 0;
                // Unlike the test, this drain pauses 500 ms between reads and stops after at most
                // 20 reads, about ten seconds, even if data keeps arriving.
                do
                {
                    strRead = Port.ReadExisting();
                    Thread.Sleep(500);
                    checkLoop++;
                } while (strRead.Length > 0 && !CancelFlag && checkLoop < 20);
                scan.ProcessNumber = 2;
                if (!CancelFlag)
                {
                    Port.DiscardInBuffer();
                    Port.ReadExisting();

                    string buffer = "";

                    long timeOut = DateTime.Now.Ticks + Settings.Default.JetMemTimeout * TimeSpan.TicksPerSecond; //seconds
                    scan.ScanData = new ScanDataConversion(ScannerType, "", false);
                    scan.Message = Strings.PressButtonMessage;
                    worker.ReportProgress(0, scan);
                    do
                    {
                        Thread.Sleep(500);
                        strRead = Port.ReadExisting();
                        scan.ScanData.RawData = strRead;
                        scan.ProcessNumber = 3;
                        worker.ReportProgress(0, scan);
                        int seconds = (int)(timeOut - DateTime.Now.Ticks) / (int)TimeSpan.TicksPerSecond;
                        scan.ScanData.Seconds = seconds;
                        if (strRead.Length > 0)
                        {
                            scan.Message = Strings.ReadingData;
                            // Every chunk is appended, including the one holding the terminating
                            // "E"; text arriving after that chunk is not read.
                            buffer += strRead;
                            if (strRead.IndexOf("E", StringComparison.Ordinal) > -1)
                            {
                                break;
                            }
                        }
                        scan.ProcessNumber = 2;
                        worker.ReportProgress(0, scan);
                        if (strRead.Length > 0) continue;
                        if (DateTime.Now.Ticks >= timeOut) break;
                    } while (CancelFlag == false);
                    scan.Message = "";
                    worker.ReportProgress(0, scan);
                    // On cancel nothing is saved or parsed. The raw text is persisted before
                    // parsing, so it is kept even if ParseScanData throws.
                    if (!CancelFlag)
                    {
                        PersistBinaryData(buffer);
                        ParseScanData(buffer);
                    }
                }
            }
            finally
            {
                CloseSerialPort();
            }
        }

        /// <summary>
        /// Uses the same fallback logic as the explicit interface property, but on Cs.ComPort; this
        /// setter also calls Settings.Default.Save().
        /// </summary>
        public SerialPort SerialPortSettings 
        { 
            get
            {
                try
                {
                    Cs.ComPort.PortName = Settings.Default.JetMem_PortName;
                }
                catch
                {
                    Settings.Default.JetMem_PortName = Cs.ComPort.PortName;
                }
                try
                {
                    Cs.ComPort.BaudRate = Settings.Default.JetMem_BaudRate;
                }
                catch
                {
                    Settings.Default.JetMem_BaudRate = Cs.ComPort.BaudRate;
                }
                try
                {
                    Cs.ComPort.Parity = Settings.Default.JetMem_Parity;
                }
                catch
                {
                    Settings.Default.JetMem_Parity = Cs.ComPort.Parity;
                }
                try
                {
                    Cs.ComPort.DataBits = Settings.Default.JetMem_DataBits;
                }
                catch
                {
                    Settings.Default.JetMem_DataBits = Cs.ComPort.DataBits;
                }
                Cs.ComPort.Encoding = System.Text.Encoding.Default;
                try
                {
                    Cs.ComPort.StopBits = Settings.Default.JetMem_StopBits;
                }
                catch
                {
                    Settings.Default.JetMem_StopBits = Cs.ComPort.StopBits;
                }
                try
                {
                    Cs.ComPort.Handshake = Settings.Default.JetMem_Handshake;
                }
                catch
                {
                    Settings.Default.JetMem_Handshake = Cs.ComPort.Handshake;
                }
                Cs.ComPort.ReadBufferSize = Settings.Default.JetMem_ReadBufferSize;
                Cs.ComPort.RtsEnable = Settings.Default.JetMem_RtsEnable;
                Cs.ComPort.DtrEnable = Settings.Default.JetMem_DtrEnable;
                try
                {
                    Cs.ComPort.ReceivedBytesThreshold = Settings.Default.JetMem_ReceivedBytesThreshold;
                }
                catch
                {
                }
                return Cs.ComPort;
            }
            set
            {
                Cs.ComPort = value;
                Settings.Default.JetMem_PortName = Cs.ComPort.PortName;
                Settings.Default.JetMem_BaudRate = Cs.ComPort.BaudRate;
                Settings.Default.JetMem_Parity = Cs.ComPort.Parity;
                Settings.Default.JetMem_DataBits = Cs.ComPort.DataBits;
                Settings.Default.JetMem_StopBits = Cs.ComPort.StopBits;
                Settings.Default.JetMem_Handshake = Cs.ComPort.Handshake;
                Settings.Default.JetMem_ReadBufferSize = Cs.ComPort.ReadBufferSize;
                Settings.Default.JetMem_RtsEnable = Cs.ComPort.RtsEnable;
                Settings.Default.JetMem_DtrEnable = Cs.ComPort.DtrEnable;
                try
                {
                    Settings.Default.JetMem_ReceivedBytesThreshold = Cs.ComPort.ReceivedBytesThreshold;
                }
                catch
                {
                }
                Settings.Default.Save();
            }
        }

        public void LoadScanData(bool appendData)
        {
            // With appendData false, Scans is cleared even when the file then turns out to be
            // missing.
            if (appendData == false)
            {
                Scans = new List<ScanDataConversion>();
            }
            // The relative name "{ScannerType}.txt" resolves against the current working
            // directory, not ScanDataPath.
            string filename = string.Format("{0}.txt", ScannerType);
            FileInfo fileInfo = new FileInfo(filename);
            if (!fileInfo.Exists)
                return;

            StreamReader file = new StreamReader(filename);
            string ScanDataFile = file.ReadToEnd();
            file.Close();

            // Pieces between '#' marks with 3 or fewer characters are skipped, and kept pieces
            // lose their last character. idx counts only kept pieces, so GraphHeading and Position
            // need an entry for each.
            string[] splitData = ScanDataFile.Split('#');
            int idx = 0;
            // The query runs lazily inside the foreach, so each Index = Scans.Count is read after
            // the previous Add; with two existing scans, the new ones get 2, 3, 4 and so on.
            foreach (ScanDataConversion scan in from stringArray in splitData.Where(stringArray => stringArray.Length > 3) select new ScanDataConversion(ScannerType, stringArray.Remove(stringArray.Length - 1))
                {
                    HeaderData =  { Name = GraphHeading[idx], PositionNumber = Position[idx++] },
                    Index = Scans.Count
                })
            {
                Scans.Add(scan);
            }
        }

        public void LoadXmlScanData(bool appendData)
        {
            if (appendData == false)
            {
                Scans = new List<ScanDataConversion>();
            }
            // ScanDataPath is joined by plain concatenation, so it must end with a directory
            // separator for the file to be found inside it.
            string filename = string.Format("{0}{1}.xml",ScanDataPath, ScannerType);
            FileInfo fileInfo = new FileInfo(filename);
            if (!fileInfo.Exists)
                return;

            XmlData xml = new XmlData();
            ScanDataXml scans = xml.DeserializeObject(filename);
            foreach (Data ent in scans.ScanDataList)
            {
                // Entries whose StrScanData has 3 or fewer characters are skipped; header fields,
                // scanner type and scan type are taken from the file rather than from this
                // provider.
                if (ent.StrScanData.Length > 3)
                {
                    ScanDataConversion scan = new ScanDataConversion(ScannerType, ent.StrScanData)
                    {
                        HeaderData =
                        {
                            Name = ent.HeaderData.Name, PositionNumber = ent.HeaderData.PositionNumber,
                            Comments = ent.HeaderData.Comments, MachineNumber = ent.HeaderData.MachineNumber,
                            MillName = ent.HeaderData.MillName, MillNumber = ent.HeaderData.MillNumber,
                            Version = ent.HeaderData.Version, VtsrVersion = ent.HeaderData.VtsrVersion,
                            TimeStamp = ent.HeaderData.TimeStamp
                        },
                        ScannerType = ent.ScannerType,
                        ScanType = ent.ScanType,
                        Index = Scans.Count
                    };
                    Scans.Add(scan);
                }
            }
        }
        private void ParseScanData(string buffer)
        {
            // Because of the upper-casing, a lowercase z or v in the stream also acts as a scan
            // separator or stop line.
            buffer = buffer.ToUpper();

            // Each 'Z' ends one scan, and the piece after the last 'Z' is never parsed. For
            // example, "12\r34\rZ56\rZE" splits into "12\r34\r", "56\r" and "E", producing scans
            // [12, 34] and [56].
            string[] blocks = buffer.Split('Z');

            for (int i = 0; i < blocks.GetLength(0) - 1; i++)
            {
                // Splitting only on '\r' leaves any '\n' at the start of the next line, and
                // int.TryParse accepts that as surrounding whitespace.
                string[] lines = blocks[i].Split('\r');
                int idx = 0;

                // The first pass sizes the array: it counts integer lines up to a line that is
                // exactly "V", skipping lines that contain '#'.
                for (int j = 0; j < lines.GetLength(0); j++)
                {
                    try
                    {
                        if (lines[j].Equals("V"))
                            break;
                        if (lines[j].IndexOf("#", StringComparison.Ordinal) >= 0)
                            continue;
                        int t;
                        if (int.TryParse(lines[j], out t))
                            idx++;
                    }
                    catch
                    {
                        // ignored
                    }
                }

                var data = new float[idx];
                idx = 0;

                // The second pass has no "V" stop; an integer beyond the counted ones raises
                // IndexOutOfRangeException, which the catch swallows, so only the first idx values
                // are kept.
                for (int j = 0; j < lines.GetLength(0); j++)
                {
                    try
                    {
                        if (lines[j].IndexOf("#", StringComparison.Ordinal) >= 0)
                            continue;
                        int t;
                        if (int.TryParse(lines[j], out t))
                            data[idx++] = t;
                    }
                    catch
                    {
                        // ignored
                    }
                }
                // Each parsed scan is named "scan{n}", with n its position in Scans, and gets scan
                // type "M".
                ScanDataConversion scan = new ScanDataConversion(Scans.Count, string.Format("scan{0}", Scans.Count), ScannerType, data, "M");
                Scans.Add(scan);
            }

            // This is checked after the loop: with no 'Z' at all there is one block and no scans
            // were added, so the download fails here after the raw data was already persisted.
            if (blocks.GetLength(0) < 2)
                throw new DataException("\nInvalid Data or No Scans Found");
        }

        #endregion

        /// <summary>
        /// Converts a byte to its ISO-8859-1 character.
        /// </summary>
        /// <param name="src"></param>
        public static char Chr(byte src)
        {
            // ISO-8859-1 maps each byte 0–255 to the character with the same code, for example
            // 0x41 to 'A'.
            return System.Text.Encoding.GetEncoding("iso-8859-1").GetChars(new[] { src })[0];
        }
    }
}
