using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using ScanDownload.Enums;
using ScanDownload.Events;
using ScanDownload.Exceptions;
using ScanDownload.Properties;

namespace ScanDownload.DataTier
{
    /// <summary>
    /// Provider for the PermTester scanner, read over a serial port. When its button is pressed
    /// the scanner sends one block per perm scan ('P', a 14-character header, then the values as
    /// comma-separated text) and ends with an "E". Port settings are kept in the PermTester_
    /// user settings.
    /// </summary>
    public class PermTesterDataProvider : DataProviderFactory, IScanDataProvider
    {
        private readonly ComportSettings _cs = new ComportSettings();

        public PermTesterDataProvider(string scanDataPath)
            : base(scanDataPath)
        {
            _cs.ScannerType = ScannerTypeEnum.PermTester;
            _cs.ComPort = ((IScanDataProvider)this).SerialPortSettings;
            SetComport(_cs);
            ScannerType = ScannerTypeEnum.PermTester;
        }

        #region IScanDataProvider Members

        /// <summary>
        /// Copies each saved setting onto the port. A value the port rejects is replaced in
        /// settings by the port's current value, so one bad setting does not stop the others.
        /// Setting it saves the port's values.
        /// </summary>
        SerialPort IScanDataProvider.SerialPortSettings
        {
            get
            {
                try
                {
                    _cs.ComPort.PortName = Settings.Default.PermTester_PortName;
                }
                catch
                {
                    Settings.Default.PermTester_PortName = _cs.ComPort.PortName;
                }
                try
                {
                    _cs.ComPort.BaudRate = Settings.Default.PermTester_BaudRate;
                }
                catch
                {
                    Settings.Default.PermTester_BaudRate = _cs.ComPort.BaudRate;
                }
                try
                {
                    _cs.ComPort.Parity = Settings.Default.PermTester_Parity;
                }
                catch
                {
                    Settings.Default.PermTester_Parity = _cs.ComPort.Parity;
                }
                try
                {
                    _cs.ComPort.DataBits = Settings.Default.PermTester_DataBits;
                }
                catch
                {
                    Settings.Default.PermTester_DataBits = _cs.ComPort.DataBits;
                }
                _cs.ComPort.Encoding = Encoding.Default;
                try
                {
                    _cs.ComPort.StopBits = Settings.Default.PermTester_StopBits;
                }
                catch
                {
                    Settings.Default.PermTester_StopBits = _cs.ComPort.StopBits;
                }
                try
                {
                    _cs.ComPort.Handshake = Settings.Default.PermTester_Handshake;
                }
                catch
                {
                    Settings.Default.PermTester_Handshake = _cs.ComPort.Handshake;
                }
                _cs.ComPort.ReadBufferSize = Settings.Default.PermTester_ReadBufferSize;
                _cs.ComPort.RtsEnable = Settings.Default.PermTester_RtsEnable;
                _cs.ComPort.DtrEnable = Settings.Default.PermTester_DtrEnable;
                try
                {
                    _cs.ComPort.ReceivedBytesThreshold = Settings.Default.PermTester_ReceivedBytesThreshold;
                }
                catch
                {
                }
                return _cs.ComPort;
            }
            set
            {
                _cs.ComPort = value;
                Settings.Default.PermTester_PortName = _cs.ComPort.PortName;
                Settings.Default.PermTester_BaudRate = _cs.ComPort.BaudRate;
                Settings.Default.PermTester_Parity = _cs.ComPort.Parity;
                Settings.Default.PermTester_DataBits = _cs.ComPort.DataBits;
                Settings.Default.PermTester_StopBits = _cs.ComPort.StopBits;
                Settings.Default.PermTester_Handshake = _cs.ComPort.Handshake;
                Settings.Default.PermTester_ReadBufferSize = _cs.ComPort.ReadBufferSize;
                Settings.Default.PermTester_RtsEnable = _cs.ComPort.RtsEnable;
                Settings.Default.PermTester_DtrEnable = _cs.ComPort.DtrEnable;
                try
                {
                    Settings.Default.PermTester_ReceivedBytesThreshold = _cs.ComPort.ReceivedBytesThreshold;
                }
                catch
                {
                }
                Settings.Default.Save();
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
        /// Not supported for the PermTester: the settings dialog disables its Test button. Always
        /// returns false.
        /// </summary>
        public bool TestDataPort()
        {
            return false;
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
                _cs.ComPort = ((IScanDataProvider)this).SerialPortSettings;
                if (!appendData)
                {
                    Scans = new List<ScanDataConversion>();
                }

                var e = new ScanEventArgs {ScannerType = ScannerType};
                OnProcessedDataChange(ScannerType, e);

                e.ProcessNumber = 1;
                worker.ReportProgress(0, e);
                Thread.Sleep(250);
                OpenSerialPort();
                Thread.Sleep(500);
                worker.ReportProgress(0, e);
                string buffer;
                var counter = 0;
                // Drains whatever the device is already sending, for at most 20 reads of 500 ms.
                do
                {
                    buffer = Port.ReadExisting();
                    Thread.Sleep(500);
                    counter++;
                } while (buffer.Length > 0 && !CancelFlag && counter < 20);
                e.ProcessNumber = 2;
                if (!CancelFlag)
                {
                    Port.DiscardInBuffer();
                    Port.ReadExisting();
                    var received = "";
                    // The timeout is in seconds; a tick is 100 ns.
                    var timeout = DateTime.Now.Ticks + (Settings.Default.PermTesterTimeout * TimeSpan.TicksPerSecond);
                    e.ScanData = new ScanDataConversion(ScannerType, "", false);
                    e.Message = Strings.PressButtonMessage;
                    worker.ReportProgress(0, e);
                    do
                    {
                        Thread.Sleep(500);
                        buffer = Port.ReadExisting();
                        e.ScanData.RawData = buffer;
                        e.ProcessNumber = 3;
                        worker.ReportProgress(0, e);
                        var timeremaining = (int)((timeout - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond);
                        e.ScanData.Seconds = timeremaining;

                        if (buffer.Length > 0)
                        {
                            e.Message = Strings.ReadingData;
                            received = received + buffer;
                            // The "E" that ends the transfer.
                            if (buffer.IndexOf("E", StringComparison.Ordinal) > -1)
                            {
                                break;
                            }
                        }
                        e.ProcessNumber = 2;
                        worker.ReportProgress(0, e);
                        // The timeout ends the wait only while no data is arriving.
                        if (buffer.Length <= 0 && (DateTime.Now.Ticks >= timeout))
                        {
                            break;
                        }
                    } while (!CancelFlag);
                    e.Message = "";
                    worker.ReportProgress(0, e);
                    // On cancel, nothing is saved and nothing is parsed.
                    if (CancelFlag)
                    {
                        return;
                    }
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
        /// Reloads the '#'-separated scans of "&lt;ScannerType&gt;.txt" in the working directory.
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
            var ctr = 0;
            foreach (var t in buffer.Split('#'))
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

        /// <summary>
        /// Reloads the scans cached in "&lt;ScanDataPath&gt;/&lt;ScannerType&gt;.xml".
        /// </summary>
        public void LoadXmlScanData(bool appendData)
        {
            if (!appendData)
            {
                Scans = new List<ScanDataConversion>();
            }
            var filename = Path.Combine(ScanDataPath, ScannerType.ToString()) + ".xml";
            if (!new FileInfo(filename).Exists)
            {
                return;
            }
            var xml = new XmlData();
            foreach (var scan in xml.DeserializeObject(filename).ScanDataList
                         .Where(data => data.StrScanData.Length > 3)
                         .Select(data => new ScanDataConversion(ScannerType, data.StrScanData)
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
                         }))
            {
                Scans.Add(scan);
            }
        }

        #endregion

        /// <summary>
        /// Scans start with a "P" and a 14-character header; the values after it are
        /// comma-separated text. The "E" that ended the transfer, and whatever follows it, is cut
        /// off first.
        /// </summary>
        private void ParseScanData(string buffer)
        {
            var end = buffer.LastIndexOf("E", StringComparison.Ordinal);
            if (end > -1)
            {
                buffer = buffer.Substring(0, end);
            }
            if (buffer.IndexOf("P", StringComparison.Ordinal) < 0)
                throw new DataException("\nInvalid Data or No Scans Found");

            // Segment 0 is whatever came before the first 'P' and is skipped.
            var allScans = buffer.Split('P');
            for (var j = 1; j < allScans.Length; j++)
            {
                if (allScans[j].Length <= 14)
                    throw new DataException("\nInvalid Data or No Scans Found");
                var scan = new ScanDataConversion(Scans.Count, string.Format("scan{0}", Scans.Count), ScannerType,
                    allScans[j].Substring(14), true, "P");
                Scans.Add(scan);
            }
        }
    }
}
