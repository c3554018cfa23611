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
    /// Class Describes NDT Chlorus Unit
    /// </summary>
    public class CalteVikDataProvider : DataProviderFactory, IScanDataProvider
    {
        /// <summary>
        /// Creates The Provider And Applies The Saved Comport Settings
        /// </summary>
        /// <param name="scanDataPath"></param>
        public CalteVikDataProvider(string scanDataPath) : base(scanDataPath)
        {
            // The saved settings are loaded into _cs before the base port is bound. SetComport
            // hooks DataReceived onto this port.
            _cs.ScannerType = ScannerTypeEnum.CalteVik;
            _cs.ComPort = ((IScanDataProvider)this).SerialPortSettings;
            SetComport(_cs);
            ScannerType = ScannerTypeEnum.CalteVik;
            SerialData += SerialDataChanged;
            PortData += PortDataChanged;
            TimeChanged += TimeCountChanged;
            // A second DataReceived subscription on the same port, on top of the one added by
            // SetComport.
            _cs.ComPort.DataReceived += SerialDataChanged;
            ScannerMessage = Settings.Default.CalteVik_ScannerMessage;
        }

        /// <summary>
        /// Clean Up
        /// </summary>
        ~CalteVikDataProvider()
        {
            _cs.ComPort = null;
        }

        private readonly ComportSettings _cs = new ComportSettings();

        SerialPort IScanDataProvider.SerialPortSettings {

            get
            {
                try
                {
                    // A stored value the port rejects throws. The catch writes the port's current
                    // value back into settings, so an invalid setting is replaced instead of
                    // failing.
                    _cs.ComPort.PortName = Settings.Default.CalteVik_PortName;
                }
                catch
                {
                    Settings.Default.CalteVik_PortName = _cs.ComPort.PortName;
                }
                try
                {
                    _cs.ComPort.BaudRate = Settings.Default.CalteVik_BaudRate;
                }
                catch
                {
                    Settings.Default.CalteVik_BaudRate = _cs.ComPort.BaudRate;
                }
                try
                {
                    _cs.ComPort.Parity = Settings.Default.CalteVik_Parity;
                }
                catch
                {
                    Settings.Default.CalteVik_Parity = _cs.ComPort.Parity;
                }
                try
                {
                    _cs.ComPort.DataBits = Settings.Default.CalteVik_DataBits;

                }
                catch
                {
                    Settings.Default.CalteVik_DataBits = _cs.ComPort.DataBits;
                }

                // The system ANSI code page is used, so received bytes above 127 decode to that
                // code page's characters.
                _cs.ComPort.Encoding = Encoding.Default;

                try
                {
                    _cs.ComPort.StopBits = Settings.Default.CalteVik_StopBits;
                }
                catch
                {
                    Settings.Default.CalteVik_StopBits = _cs.ComPort.StopBits;
                }
                try
                {
                    _cs.ComPort.Handshake = Settings.Default.CalteVik_Handshake;
                }
                catch
                {
                    Settings.Default.CalteVik_Handshake = _cs.ComPort.Handshake;
                }
                _cs.ComPort.ReadBufferSize = Settings.Default.CalteVik_ReadBufferSize;
                _cs.ComPort.RtsEnable = Settings.Default.CalteVik_RtsEnable;
                // This overrides the saved RtsEnable, so RTS is always off no matter what the
                // setting says.
                _cs.ComPort.RtsEnable = false;
                _cs.ComPort.DtrEnable = Settings.Default.CalteVik_DtrEnable;
                try
                {
                    _cs.ComPort.ReceivedBytesThreshold = Settings.Default.CalteVik_ReceivedBytesThreshold;
                }
                catch
                {
                }

                // The saved threshold is overridden, so DataReceived fires only after 100 bytes
                // are buffered.
                try
                {
                    _cs.ComPort.ReceivedBytesThreshold = 100;
                }
                catch
                {
                }
                _cs.ComPort.WriteBufferSize = 100; 
                // 63 is the byte used in place of characters that fail the parity check.
                try
                {
                    _cs.ComPort.ParityReplace = 63;
                }
                catch
                {
                }
                return _cs.ComPort;
            }       

            set
            {
                // Only the values listed below are saved. Encoding, WriteBufferSize and
                // ParityReplace are not kept.
                _cs.ComPort = value;
                // Saves Comport Settings
                Settings.Default["CalteVik_PortName"] = _cs.ComPort.PortName;
                Settings.Default["CalteVik_BaudRate"] = _cs.ComPort.BaudRate;
                Settings.Default["CalteVik_Parity"] = _cs.ComPort.Parity;
                Settings.Default["CalteVik_DataBits"] = _cs.ComPort.DataBits;
                Settings.Default["CalteVik_StopBits"] = _cs.ComPort.StopBits;
                Settings.Default["CalteVik_Handshake"] = _cs.ComPort.Handshake;
                Settings.Default["CalteVik_ReadBufferSize"] = _cs.ComPort.ReadBufferSize;
                Settings.Default["CalteVik_RtsEnable"] = _cs.ComPort.RtsEnable;
                Settings.Default["CalteVik_DtrEnable"] = _cs.ComPort.DtrEnable;
                try
                {
                    Settings.Default["CalteVik_ReceivedBytesThreshold"] = _cs.ComPort.ReceivedBytesThreshold;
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
        ///     Test Data Port
        ///     4 Step Process ie Opens Port, Send Message, Determine If Data Can Be Read
        ///     Close Port.  Return Results Of Test 
        /// </summary>
        /// <returns>True = Communications Was Initiated</returns>
        public bool TestDataPort(BackgroundWorker worker)
        {
            bool retVal = false;
            ScanEventArgs args = new ScanEventArgs {ScannerType = ScannerType};
            // This raiser is called before ProcessNumber is set, so ProcessedData sees the default
            // value.
            OnProcessedDataChange(ScannerType, args);
            args.ProcessNumber = 1;
            worker.ReportProgress(0, args);
            _cs.ScanMarker = "P";
            _cs.ScannerType = ScannerTypeEnum.CalteVik;
            try
            {
                OpenSerialPort();
                // Give A Little Time For Device To Open
                Thread.Sleep(500);
                worker.ReportProgress(0, args);

                // Now Send A "D" Message To Scanner
                string strSend = string.Format("D{0}", '\0');
                // Written through Port.Encoding (the system ANSI code page), not ASCII as in the other
                // methods.
                Port.Write(strSend);
                string strRcv;
                int i = 1;
                // Allow A Little Time To Start Reading...Processor May Be Busy
                Thread.Sleep(1000);
                args.ProcessNumber = 2;
                args.Message = Strings.StartReading;
                worker.ReportProgress(0, args);
                // This Next Loop Gives Us A Data And Retry Capability
                do
                {
                    Thread.Sleep(1000);
                    strRcv = Port.ReadExisting();
                    args.ProcessNumber = 3;
                    args.Message = string.Format(Strings.ReceivedBytes, strRcv.Length, i);
                    args.ScanData.RawData = strRcv;
                    worker.ReportProgress(0, args);
                    // More than 2 characters counts as a live link. A shorter reply is treated as
                    // noise and polling continues.
                    if (strRcv.Length > 2)
                    {
                        retVal = true;
                        break;
                    }
                    i++;
                } while (strRcv.Length > 0 && i < 25);
            }
            finally
            {
                // The port is closed even when a write or read fails.
                CloseSerialPort();
            }
            return retVal;
        }


        /// <summary>
        ///     Test Data Port - Depreciated
        /// </summary>
        /// <returns></returns>
        public bool TestDataPort()
        {
            ScanEventArgs e = new ScanEventArgs();
            bool retVal = false;
            Result = -1;
                try
                {
                _cs.ScanMarker = "P";
                _cs.ScannerType = ScannerTypeEnum.CalteVik;
                e.ScanData = new ScanDataConversion(ScannerType, "Trying to Open " + Port.PortName + "\n", false);
                OnSerialDataChange(_cs.ScannerType.ToString(), e);
                // Give A Little Time For Device To Open
                Thread.Sleep(500);
                e.ScanData = new ScanDataConversion(ScannerType, " Encoding " + Port.Encoding.EncodingName+ "\n", false);
                OnSerialDataChange(_cs.ScannerType.ToString(), e);
                OpenSerialPort();
                if (Port.IsOpen)
                {
                    e.ScanData = new ScanDataConversion(ScannerType, Port.PortName + " Is Open \n", false);
                    OnSerialDataChange(_cs.ScannerType.ToString(), e);
                    Result = 1;
                    e.ScanData = new ScanDataConversion(ScannerType, "< " + Port.ReadExisting() + "\n", false);
                    OnSerialDataChange(_cs.ScannerType.ToString(), e);

                    string strSend;
                    string strRcv;
                    // Now Send A "D" Message To Scanner
                    strSend = string.Format("D{0}", '\0');
                    // A write that blocks longer than 2 s throws TimeoutException, which the catch
                    // turns into a false result.
                    Port.WriteTimeout = 2000;
                    Port.Write(StrToByteArray(strSend), 0, strSend.Length);
                    e.ScanData = new ScanDataConversion(ScannerType, "> " + strSend + "\n", false);
                    OnSerialDataChange(_cs.ScannerType.ToString(), e);
                    
                    // This Next Loop Gives Us A Data And Retry Capability
                    int i = 0;
                    // Allow A Little Time To Start Reading...Processor May Be Busy
                    Thread.Sleep(1000);
                    do
                    {
                        Thread.Sleep(1000);                        
                        strRcv = Port.ReadExisting();
                        e.ScanData = new ScanDataConversion(ScannerType, "< " + strRcv + "\n", true);
                        OnSerialDataChange(_cs.ScannerType.ToString(), e);
                        if (strRcv.Length > 2)
                        {
                            retVal = true;
                            // Result 2 means data was received. Result 1 means the port opened but
                            // no valid reply came back.
                            Result = 2;
                            break;
                        }
                        i++;
                    } while (strRcv.Length > 0 && i < 25);

                }
            }
            catch (ArgumentException)
            {
                retVal = false;
            }
            catch (TimeoutException)
            {
                retVal = false;
            }
            finally
            {
                CloseSerialPort();
            }
            return retVal;
        }

        /// <summary>
        ///     Call When Data On Serial Port Is Received
        /// </summary>
        /// <param name="scanner"></param>
        /// <param name="scanData"></param>
        private void SerialDataChanged(object scanner, ScanEventArgs scanData)
        {}

        /// <summary>
        ///     Call When Data On Serial Port Is Received Low Level
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SerialDataChanged(object sender, SerialDataReceivedEventArgs e)
        {}

        /// <summary>
        ///     Call When Time/Status Data Changes
        /// </summary>
        /// <param name="scanner"></param>
        /// <param name="scanData"></param>
        private void TimeCountChanged(object scanner, ScanEventArgs scanData)
        {}

        /// <summary>
        ///     Call When Port Is Opened/Closed
        /// </summary>
        /// <param name="scanner"></param>
        /// <param name="portData"></param>
        private void PortDataChanged(object scanner, PortEventArgs portData)
        {}

        /// <summary>
        /// Not Used. Downloading Is Done With A Background Worker.
        /// </summary>
        public void DownLoadData(bool appendData)
        {
        }

        /// <summary>
        /// Download The Data Using Background Worker Thread
        /// This Method Should Be Called From A Background Worker
        /// </summary>
        public void DownLoadData(bool appendData, BackgroundWorker worker)
        {
            string b;
            int i;

            try
            {
                // Init To User Default COMPort Settings...
                _cs.ComPort = ((IScanDataProvider)this).SerialPortSettings;

                if (!appendData)
                    Scans = new List<ScanDataConversion>();

                ScanEventArgs args = new ScanEventArgs {ProcessNumber = 1};
                worker.ReportProgress(0, args);

                _cs.ScanMarker = "P";
                _cs.ScannerType = ScannerTypeEnum.CalteVik;
                OpenSerialPort();

                // Give A Little Time For Device To Open
                Thread.Sleep(500);
                i = 0;
                // First Send A "D" Message To Scanner
                byte[] bOutGoing;
                string strSend = string.Format("D{0}", '\0');
                if (Port.IsOpen)
                {
                    // Drains leftover output before the request. It stops on silence, cancel, or
                    // after 20 reads about 0.5 s apart.
                    do
                    {
                        b = Port.ReadExisting();
                        Thread.Sleep(500);
                        i++;
                    } while (b.Length > 0 && (!CancelFlag && i < 20));
                    Port.DiscardInBuffer();
                    Port.WriteTimeout = 2000; // Two Second Timeout
                    bOutGoing = StrToByteArray(strSend);
                    // The byte count is taken from the string length. This matches because ASCII
                    // encodes one byte per character.
                    Port.Write(bOutGoing, 0, strSend.Length);
                    args.ScanData = new ScanDataConversion(ScannerType, strSend + "\n", false);
                    args.Message = Strings.ReadingData;
                    args.ProcessNumber = 3;
                    worker.ReportProgress(0, args);
                    // strSend is reused from here on as the buffer that collects the reply.
                    strSend = "";
                    // i is never increased in the loop below, so the i < 100 check never stops it.
                    // Only silence or cancel ends reading.
                    i = 0;
                    Thread.Sleep(1000);
                    // This Next Loop Gives Us A Retry Capability
                    do
                    {
                        Thread.Sleep(1000);
                        b = Port.ReadExisting();
                        args.ScanData.RawData = b;
                        OnSerialDataChange(ScannerType, args);
                        args.ProcessNumber = 3;
                        worker.ReportProgress(0, args);

                        if (b.Length > 0)
                        {
                            args.Message = Strings.ReadingData;
                            strSend += b;
                        }
                    } while (b.Length > 0 && !CancelFlag & i < 100);
                }
                // On cancel, partial data is dropped without being saved or parsed.
                if (CancelFlag) return;
                PersistBinaryData(strSend); // Save It    
                ParseScanData(strSend);// Convert To Scans      
            }
            finally
            {
                CloseSerialPort();
            }
        }

        /// <summary>
        ///     Load Scans From Saved Data
        /// </summary>
        public void LoadScanData(bool appendData)
        {
            if (!appendData)
                Scans = new List<ScanDataConversion>();

            // This is the relative file name written by PersistScanData().
            string fileName = string.Format("{0}.txt", ScannerType);
            if (!new FileInfo(fileName).Exists)
                return;
            StreamReader sr = new StreamReader(fileName);
            string input = sr.ReadToEnd();
            sr.Close();
            string[] allScans = input.Split('#');
            int i = 0;
            foreach (string vScan in allScans)
            {
                // Fragments of 3 characters or fewer, such as the empty piece after a trailing
                // '#', are skipped.
                if (vScan.Length <= 3) continue;

                // The last character of each scan is dropped. GraphHeading and Position must have
                // an entry for each kept scan or the indexing throws.
                ScanDataConversion scd =
                    new ScanDataConversion(ScannerType, vScan.Remove(vScan.Length - 1))
                    {
                        HeaderData = { Name = GraphHeading[i], PositionNumber = Position[i++] },
                        Index = Scans.Count
                    };
                Scans.Add(scd);
            }
        }

        /// <summary>
        ///     Load Scans From Saved XML Data
        /// </summary>
        public void LoadXmlScanData(bool appendData)
        {
            if (!appendData)
                Scans = new List<ScanDataConversion>();

            string fileName = Path.Combine(ScanDataPath, ScannerType.ToString()) + ".xml";
            if (!new FileInfo(fileName).Exists)
                return;

            XmlData xmlData = new XmlData();

            // Index takes the Scans.Count value from when each item is built. Because the query
            // runs lazily, each scan gets the count just before its own Add.
            foreach (ScanDataConversion scan in xmlData.DeserializeObject(fileName)
                .ScanDataList.Where(data => data.StrScanData.Length > 3)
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
                    Index = Scans.Count,
                    PartMarker = 1
                }))
            {
                Scans.Add(scan);
            }            
        }

        /// <summary>
        /// Obtains And Formats Scan Data
        /// </summary>
        /// <param name="buffer">String That Contains The Raw Data.  Scans Start With A "P" As A Delimiter</param>
        private void ParseScanData(string buffer)
        {
            ScanDataConversion scdc;

            // The First "P" Should Be Fairly Close To The Start
            int index = -1;
            string input = buffer;
            StringBuilder bufferS = new StringBuilder("");

            // Input of 1042 characters or fewer is rejected as a whole. No scan is parsed from it.
            if (input.Length > 1042)
                index = input.IndexOf("P", StringComparison.Ordinal);
            if (index < 0)
                throw new DataException("\nInvalid Data or No Scans Found");
            // The split is on every 'P', so a 'P' inside scan data would also cut a scan.
            string[] allScans = buffer.Split('P');
            // Segment 0 is whatever came before the first 'P' and is skipped.
            for (int j = 1; j < allScans.Length; j++)
            {
                // A segment too short for the 14 header characters comes from a 'P' inside scan
                // data and is skipped.
                if (allScans[j].Length < 14) continue;
                // The third character of a segment gives its block type.
                string type = allScans[j].Substring(2, 1);
                // Types D through K are consecutive parts of one FFT scan. D starts the buffer and
                // K ends the scan.
                if ("DEFGHIJK".IndexOf(type, StringComparison.Ordinal) > -1)// Must Be An FFT Scan...Join
                {
                    if (type.Equals("D"))
                        bufferS = new StringBuilder(allScans[j].Substring(14));
                    else
                        bufferS.Append(allScans[j].Substring(14));

                    if (!type.Equals("K")) continue; // Last Data Block
                    scdc = new ScanDataConversion(Scans.Count, string.Format("scan{0}", Scans.Count),
                        ScannerType, bufferS.ToString(),
                        true, "FFT") {PartMarker = 1};
                    bufferS = null;
                    Scans.Add(scdc);
                }
                else
                {
                    // Each segment carries 14 header characters after its 'P'. Only the text after
                    // them is scan data.
                    input = allScans[j].Substring(14); // Ignore First 14+1 bytes
                    scdc = new ScanDataConversion(Scans.Count, string.Format("scan{0}", Scans.Count), ScannerType,
                        input, true, "M") {PartMarker = 1};
                    Scans.Add(scdc);
                }
            }
        }
        /// <summary>
        /// Converts Byte To Char
        /// </summary>
        /// <param name="src">Byte To Convert</param>
        /// <returns>Char Value</returns>
        public static char Chr(byte src)
        {
            // ISO-8859-1 maps each byte 0–255 to the character with the same code, so 0xE9 becomes
            // 'é'.
            return Encoding.GetEncoding("iso-8859-1").GetChars(new byte[] { src })[0]; // Use iso as encoding
        }
    }
}
