using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using ErrorLoggerLib;
using ScanDownload.Enums;
using ScanDownload.Events;
using ScanDownload.Exceptions;
using ScanDownload.Properties;

namespace ScanDownload.DataTier
{
    /// <summary>
    ///     Base Class to create different types of providers for datatransfer
    /// </summary>
    public class DataProviderFactory : InfoData, IDataProviderFactory
    {
        #region Constructors

        /// <summary>
        ///     DataProviderFactory Constructor
        /// </summary>
        /// <param name="scanDataPath"></param>
        public DataProviderFactory(string scanDataPath)
        {
            // -1 marks the state as unknown until a port test or download sets one of the codes
            // listed on Result.
            Result = -1;
            ScanDataPath = scanDataPath;
        }

        /// <summary>
        /// Class Destructor
        /// </summary>
        ~DataProviderFactory()
        {
            // Finalizer teardown. _serialPort is null if SetComport was never called or Port was
            // set to null.
            RawData = null;
            Scans = null;
            _serialPort?.Close();
            _serialPort = null;
            SerialData = null;
            ProcessedData = null;
            PortData = null;
            TimeChanged = null;
        }

        #endregion Constructors
        /// <summary>
        /// Holds Raw Data From The Download Process
        /// </summary>
        public byte[] RawData { get; private set; }

        /// <summary>
        /// Points in The Scans For Clorus Class
        /// </summary>
        internal const int ScanPoints = 512;

        /// <summary>
        /// Holds Comport Reference
        /// </summary>
        private SerialPort _serialPort;

        /// <summary>
        /// Place Holder For Found Comport
        /// </summary>
        public string TestComPort { get; set; }

        #region Event Handlers

        /// <summary>
        /// Raised When The Serial Port Value Changes
        /// </summary>
        public event ScanDataHandler SerialData;

        /// <summary>
        /// Will Hold Processed Scan Data For Display
        /// </summary>
        public event ProcessedDataHandler ProcessedData;

        /// <summary>
        /// Raised When Comport Status Changes
        /// </summary>
        public event OpenPortHandler PortData;

        /// <summary>
        /// Raised When Time Count Changes On Machines Downloading
        /// </summary>
        public event TimeChangeHandler TimeChanged;

        /// <summary>
        /// Raised When Comport Test Results Change
        /// </summary>
        public event TestPortHandler TestPortData;

        /// <summary>
        /// Raised When A Message Changes
        /// </summary>
        public event MessageHandler Message;

        #endregion Event Handlers
        #region Getters/Setters

        /// <summary>
        /// Holds List Of OpenedPorts
        /// </summary>
        public List<ComportSettings> OpenedPorts { get; set; }

        /// <summary>
        /// Gets/Sets The Result Value
        /// Meaning Of Value
        ///     0 = Port Open
        ///     1 = Port Closed
        ///     2 = Port Closed And Data Available
        ///     3 = TimeOut Error
        ///     4 = FileIO Exception
        ///    -1 = Unknown. Default Value At Creation
        /// </summary>
        public int Result { get; set; }

        /// <summary>
        /// Gets/Sets Cancel Download Process Flag
        /// </summary>
        public bool CancelFlag { get; set; }

        /// <summary>
        /// Gets/Sets The List Of Converted Scans
        /// </summary>
        public List<ScanDataConversion> Scans { get; set; }

        /// <summary>
        /// Gets/Sets The Number Of Parts Per Scan
        /// </summary>
        public int Parts { get; set; } = 1;

        /// <summary>
        /// Gets/Sets The Scanner Type
        /// </summary>
        public ScannerTypeEnum ScannerType { get; set; }

        /// <summary>
        /// Holds The Scanner Message(s) To be SENT to the scanner
        /// The Character "#" delimits between messages
        /// </summary>
        public string ScannerMessage { get; set; }


        #endregion Getters/Setters
        #region Methods

        /// <summary>
        ///     Get/Sets Comport Parameters
        /// </summary>
        /// <param name="cs"></param>
        protected void SetComport(ComportSettings cs)
        {
            // Every call adds another DataReceived subscription to the port it is given. Calling
            // it twice on the same port raises SerialData twice per receive.
            _serialPort = cs.ComPort;
            _serialPort.DataReceived += DataReceived;
        }

        /// <summary>
        /// Holds Comport Test Information
        /// </summary>
        public readonly ComportSettings Cs = new ComportSettings();

        /// <summary>
        ///     Call When Data On ComPort Is Received
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Only signals that bytes arrived. Listeners get null event args and must read the
            // port themselves.
            SerialData?.Invoke(ScannerType, null);
        }

        /// <summary>
        ///     Call When Data Is Received
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DataReceived(object sender, EventArgs e)
        {
            SerialData?.Invoke(ScannerType, null);
        }


        /// <summary>
        ///     Close All Test Comports
        /// </summary>
        public void CloseAllOpenPorts()
        {
            // Close failures are swallowed so one faulty port cannot stop the rest from closing.
            try
            {
                if (OpenedPorts == null)
                    return;
                // ComPort is dereferenced for every entry, so an entry with a null ComPort lands
                // in the catch and ends the loop early.
                foreach (var cs in OpenedPorts.Where(p => p.ComPort.IsOpen))
                    cs.ComPort.Close();
            }
            catch (Exception)
            {
                //ignore
            }
        }


        /// <summary>
        /// Close All Open Comports
        /// </summary>
        public void CloseComports()
        {
            // Closes the port that the probe opened under each system port name; a name the probe
            // did not open gets a new, closed port. The scanner's own port keeps its name.
            foreach (string s in SerialPort.GetPortNames())
            {
                ComportSettings cs = new ComportSettings();
                try
                {
                    cs = OpenedPorts?.Find(p => p.ComPort.PortName == s) ?? cs;
                    try
                    {
                        if (cs.ComPort.IsOpen)
                            cs.ComPort.Close();
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        /// <summary>
        ///     SerialPortDataReceived
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void SerialPortDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Raised on a port opened by FindComportProcess. The first port that delivers any text
            // becomes TestComPort.
            SerialPort comPort = (SerialPort)sender;

            // ReadExisting consumes the buffered text, so it is gone for any other DataReceived
            // handler on this port.
            if (comPort.ReadExisting().Length <= 0)
                return;
            TestComPort = comPort.PortName;
            // Runs on the serial port's event thread, not the UI thread, so TestPortData
            // subscribers must marshal before touching controls.
            CloseComports();
            PortEventArgs args = new PortEventArgs(comPort)
            {
                Message = "Found Comport: " + comPort.PortName
            };
            OnTestPortChange(args);
        }

        /// <summary>
        ///     Process The Test Of Comport Received
        ///     Results Returned In TestPortEvent
        /// </summary>
        public void FindComportProcess()
        {
            // Resets ScanDataPath from saved settings, overriding the path passed to the
            // constructor.
            ScanDataPath = Settings.Default.DataPath;
            // A new list replaces the old one without closing it, so call CloseAllOpenPorts before
            // running the probe again.
            OpenedPorts = new List<ComportSettings>();
            foreach (string s in SerialPort.GetPortNames())
            {
                ComportSettings cs = new ComportSettings();
                try
                {
                    // Every candidate copies line settings from _serialPort, so SetComport or Port
                    // must be set first or this throws NullReferenceException.
                    cs.ComPort.BaudRate = _serialPort.BaudRate;
                    cs.ComPort.PortName = s;
                    cs.ComPort.Parity = _serialPort.Parity;
                    cs.ComPort.DataBits = _serialPort.DataBits;
                    cs.ComPort.StopBits = _serialPort.StopBits;
                    cs.ComPort.Handshake = _serialPort.Handshake;
                    cs.ComPort.ReadBufferSize = _serialPort.ReadBufferSize;
                    cs.ComPort.RtsEnable = _serialPort.RtsEnable;
                    cs.ComPort.DtrEnable = _serialPort.DtrEnable;
                    try
                    {
                        cs.ComPort.ReceivedBytesThreshold = _serialPort.ReceivedBytesThreshold;
                    }
                    catch
                    {
                    }
                    // The port is opened before the handler is attached. Bytes that arrive in that
                    // gap can raise DataReceived before the handler exists.
                    cs.ComPort.Open();
                    cs.ComPort.DataReceived += SerialPortDataReceived;
                    OpenedPorts.Add(cs);
                    OnMessageChange(cs.ComPort.PortName);
                }
                catch (Exception ex)
                {
                    // A port that fails to open is reported and skipped, and the probe goes on to
                    // the next name.
                    MessageBox.Show(
                        $"{ex.Message}\nPlease Unplug The USB Connector And Plug It Back In!...Then Try Again");
                }
            }
        }

        /// <summary>
        ///     Save All Scans In Character Delimited Format
        ///     Saved In A Datafile Named After The Scanner Type
        /// </summary>
        public void PersistScanData()
        {
            // This is a relative file name, so it resolves against the working directory rather
            // than ScanDataPath. LoadScanData reads the same relative name.
            string filename = $"{ScannerType}.txt";
            try
            {
                FileInfo fi = new FileInfo(filename);
                // The file is removed before the scans write themselves out, so output does not
                // stack on the previous save.
                if (fi.Exists)
                    fi.Delete();

                foreach (ScanDataConversion scanConvertedData in Scans)
                    scanConvertedData.WriteToFile();
            }
            catch (Exception ex)
            {
                ErrorLogger.LogErrorToFile(ex.ToString());
            }
        }

        /// <summary>
        /// Saves Data In Objects
        /// </summary>
        /// <param name="infoData"></param>
        public void PersistScanData(InfoData infoData)
        {
            // With no scan it returns before writing anything, and the previous XML file
            // stays on disk.
            if (Scans.Count < 1) return;
            List<Data> scanDataXml = new List<Data>();
            int i = 0;

            //this is for backwards compatibility
            if (infoData.Position == null)
            {
                // Files saved without positions get positions 0, 1, 2 and so on. Headings are only
                // generated when they are missing too.
                infoData.Position = Enumerable.Range(0, Scans.Count).ToArray();
                if (infoData.GraphHeading == null)
                {
                    infoData.GraphHeading = new string[Scans.Count];
                    for (int x = 0; x < Scans.Count; x++)
                    {
                        // Example: with 3 scans, positions are 0,1,2 and headings read
                        // "<ScannerType> <Scan> 1" through 3.
                        infoData.Position[x] = x;
                        infoData.GraphHeading[x] = $"{ScannerType} {Strings.Scan} {x + 1}";
                    }
                }
            }
            foreach (ScanDataConversion scan in Scans)
            {
                Data d = new Data
                {
                    HeaderData =
                    {
                        MachineNumber = infoData.InfoHeaderData.MachineNumber,
                        MillName = infoData.InfoHeaderData.MillName,
                        MillNumber = infoData.InfoHeaderData.MillNumber,
                        Version = infoData.InfoHeaderData.Version,
                        VtsrVersion = infoData.InfoHeaderData.VtsrVersion
                    }
                };
                // Scans beyond the length of Position get position 0 and a default "Scan n" name
                // instead of throwing.
                if (i <= infoData.Position.GetUpperBound(0))
                {
                    d.HeaderData.PositionNumber = infoData.Position[i];
                    if (infoData.GraphHeading == null)
                    {
                        d.HeaderData.Name = $"{Strings.Scan} {i + 1}";
                    }
                    else
                    {
                        // GraphHeading can be shorter than Position, so each index is
                        // bounds-checked separately.
                        d.HeaderData.Name = i <= infoData.GraphHeading.GetUpperBound(0)
                            ? infoData.GraphHeading[i]
                            : $"{Strings.Scan} {i + 1}";
                    }
                }
                else
                {
                    d.HeaderData.PositionNumber = 0;
                    d.HeaderData.Name = $"{Strings.Scan} {i + 1}";
                }
                d.HeaderData.Comments = scan.HeaderData.Comments;
                d.StrScanData = scan.FloatArrayToString;
                d.ScannerType = scan.ScannerType;
                d.ScanType = scan.ScanType;
                scanDataXml.Add(d);
                i++;
            }
            // Written under ScanDataPath. LoadXmlScanData reads this same name.
            string filename = Path.Combine(ScanDataPath, ScannerType.ToString()) + ".xml";
            XmlData data = new XmlData(scanDataXml);
            try
            {
                FileInfo fi = new FileInfo(filename);
                if (fi.Exists)
                    fi.Delete();
                // Append mode does no harm here because the file was deleted just above. If that
                // delete fails, the catch skips the write entirely.
                using (StreamWriter sw = new StreamWriter(filename, true))
                {
                    sw.Write(data.ToXml());
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.LogErrorToFile(ex.ToString());
            }
        }

        /// <summary>
        /// Removes The Saved Raw Data Text File
        /// </summary>
        /// <param name="buffer"></param>
        public void PersistBinaryData(StringBuilder buffer)
        {
            // Only deletes the previous raw file. The buffer content is never written.
            PersistBinaryData(buffer.ToString());
        }

        /// <summary>
        /// Removes The Saved Raw Data Text File
        /// </summary>
        /// <param name="buffer"></param>
        public void PersistBinaryData(string buffer)
        {            

            // Only the file name is derived here. The buffer argument is otherwise unused.
            string filename = Path.Combine(ScanDataPath, ScannerType.ToString()) + "-Raw.txt";

            try
            {
                FileInfo fi = new FileInfo(filename);
                if (fi.Exists)
                    fi.Delete(); //remove existing file
            }
            catch (Exception ex)
            {
                // Logged silently because a failed delete must not interrupt a download.
                ErrorLogger.DisplayError = false;
                ErrorLogger.LogErrorToFile(ex.ToString());
            }
        }

        /// <summary>
        /// Saves Debug Raw Data To A Text File
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="append"></param>
        public void LogDataDownload(string buffer, bool append = true)
        {
            string filename = Path.Combine(ScanDataPath, ScannerType.ToString())+ "-DownloadRaw.txt";
            // Each entry gets a timestamp prefix and a CRLF ending, making it one line per call in
            // append mode.
            buffer = $"{DateTime.Now:MM/dd/yyyy HH:mm:ss} - {buffer}\r\n";
            try
            {
                using (StreamWriter sw = new StreamWriter(filename, append))
                {
                    sw.Write(buffer);
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.DisplayError = false;
                ErrorLogger.LogErrorToFile(ex.ToString());
            }
        }

        /// <summary>
        ///     Save A Scan
        /// </summary>
        /// <param name="scannerType"></param>
        /// <param name="path"></param>
        /// <param name="append"></param>
        /// <param name="data"></param>
        public void SaveTestData(ScannerTypeEnum scannerType, string path, bool append, string data)
        {
            // path is joined by plain concatenation, so it must already end with a directory
            // separator.
            var fileName = $"{path}{scannerType}_TestData.txt";

            try
            {
                FileInfo fi = new FileInfo(fileName);
                // In append mode the existing file is kept. Otherwise it is recreated, and opening
                // with append=true then simply creates it.
                if (!append && fi.Exists)
                    fi.Delete(); //remove existing file
                using (StreamWriter sw = new StreamWriter(fileName, true))
                {
                    sw.Write(data);
                }
            }
            catch
            {
                //probably not able to save data
            }
        }

        /// <summary>
        ///     Convert a string to Byte Array
        /// </summary>
        /// <param name="str"> string to convert</param>
        /// <returns>Byte Array</returns>
        internal byte[] StrToByteArray(string str)
        {
            // ASCII maps any character above 127 to '?', so only 7-bit commands go out unchanged.
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetBytes(str);
        }

        #endregion Methods
        #region Event Raisers

        /// <summary>
        ///     Rase Time Change Evenet On Download Step
        /// </summary>
        protected virtual void OnTimeChange(object scanner, ScanEventArgs scanData)
        {
            // These raisers check for null first, so raising with no subscribers is a no-op.
            TimeChanged?.Invoke(scanner, scanData);
        }

        /// <summary>
        ///     Raise SerialDataChanged Event
        /// </summary>
        /// <param name="scanner"> Scanner Type</param>
        /// <param name="scanData">Serial Port Data</param>
        protected virtual void OnSerialDataChange(object scanner, ScanEventArgs scanData)
        {
            SerialData?.Invoke(scanner, scanData);
        }

        /// <summary>
        ///     Raise ProcessedDataChanged Event
        /// </summary>
        /// <param name="scanner">Scanner Type Sending Data</param>
        /// <param name="scanData">Data To Send</param>
        protected virtual void OnProcessedDataChange(object scanner, ScanEventArgs scanData)
        {
            ProcessedData?.Invoke(scanner, scanData);
        }

        /// <summary>
        ///     Raise PortOpenChange Event
        /// </summary>
        /// <param name="scanner">Scanner Sending Data</param>
        /// <param name="portData">Comport Data</param>
        protected virtual void OnPortOpenChange(object scanner, PortEventArgs portData)
        {
            PortData?.Invoke(scanner, portData);
        }

        /// <summary>
        ///     Raise Port Test Data
        /// </summary>
        /// <param name="portData">Port Data For Logging</param>
        protected virtual void OnTestPortChange(PortEventArgs portData)
        {
            TestPortData?.Invoke(portData);
        }

        /// <summary>
        ///     Raise OnMessage Event
        /// </summary>
        /// <param name="message">Message For Service Tool</param>
        protected virtual void OnMessageChange(string message)
        {
            Message?.Invoke(message);
        }


        #endregion Event Raisers
        #region Getters/Setters

        /// <summary>
        ///     Gets/Sets Path To Save/Retrieve ScanData
        /// </summary>
        public string ScanDataPath { get; set; }

        /// <summary>
        ///     Gets All Scans As 1 Big String
        /// </summary>
        public string AllScans
        {
            // Scans are joined with '#', matching the split in LoadScanData.
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (ScanDataConversion scanConvertedData in Scans)
                {
                    sb.Append(scanConvertedData.FloatArrayToString);
                    sb.Append("#");
                }
                // Drops the trailing '#'. No scans give an empty string. A null Scans list throws
                // NullReferenceException.
                if (sb.Length > 0)
                    sb.Remove(sb.Length - 1, 1);
                return sb.ToString();
            }
        }

        /// <summary>
        ///     Converts Scan Data To Strings
        /// </summary>
        public string[] ScansArray
        {
            get
            {
                // Uses RawToString, unlike AllScans which uses FloatArrayToString.
                string[] scanData = new string[Scans.Count];
                int i = 0;
                foreach (ScanDataConversion scanConvertedData in Scans)
                {
                    scanData[i] = scanConvertedData.RawToString;
                    i++;
                }
                return scanData;
            }
        }

        /// <summary>
        ///     Gets Or Sets The Serial Port Reference
        /// </summary>
        public SerialPort Port
        {
            get { return _serialPort; }
            set { _serialPort = value; }
        }


        #endregion Getters/Setters
        #region Event Low Level Processing
        /// <summary>
        ///     Open Serial Port
        /// </summary>
        public void OpenSerialPort()
        {
            // On success portEventArgs is built before Open, so it reflects the port's state at
            // that moment.
            if (!Port.IsOpen)
            {
                PortEventArgs portEventArgs = null;
                try
                {
                    portEventArgs = new PortEventArgs(Port);
                    Port.Open();
                    OnPortOpenChange(ScannerType, portEventArgs);
                }
                catch (Exception e)
                {
                    // portEventArgs is null here only if its constructor threw. In that case
                    // PortData receives null args.
                    if (portEventArgs != null) portEventArgs.Message = e.Message;
                    ErrorLogger.DisplayError = true;
                    ErrorLogger.LogErrorToFile(e.Message);
                    // After a failure PortData fires once, here with the error message.
                    PortData?.Invoke(ScannerType, portEventArgs);
                }
            }
            // Clears the previous download on every call, whether or not the port was already
            // open.
            RawData = null;
        }
            
        /// <summary>
        ///     Close Scanner Serial Port
        /// </summary>
        protected void CloseSerialPort()
        {
            // Already-closed ports raise no PortData event.
            if (!Port.IsOpen) return;
            Port.Close();
            PortEventArgs portEventArgs = new PortEventArgs(Port);
            OnPortOpenChange(ScannerType, portEventArgs);
        }


        #endregion Event Low Level Processing
    }
}
