/*
 * Declares the callback delegates and the interfaces for getting scanner data from a serial port,
 * storing it and reporting on it through events. IScanDataProvider merges the serial and
 * persistence members of IDataProviderFactory with header info from IInfoData and the port search
 * of IFindComport. It then adds download, file load, port test, cancel and close operations on
 * top.
 */
using System;
using System.Collections.Generic;

using System.IO.Ports;

using ScanDownload.Enums;
using ScanDownload.Events;
using System.ComponentModel;
using ErrorLoggerLib;

namespace ScanDownload.DataTier
{
    /// <summary>
    /// Four of these delegates take a sender object plus event args; only TestPortHandler and
    /// MessageHandler leave the sender out.
    /// </summary>
    public delegate void ScanDataHandler(object scanner, ScanEventArgs scanData);
    public delegate void ProcessedDataHandler(object scanner, ScanEventArgs scanData);
    public delegate void TimeChangeHandler(object scanner, ScanEventArgs scanData);
    public delegate void OpenPortHandler(object scanner, PortEventArgs portData);
    public delegate void TestPortHandler(PortEventArgs portData);
    public delegate void MessageHandler(string message);

    public interface IDataProvider
    {
        void ReadData();
    }

    interface IDataProviderFactory
    {
        /// <summary>
        /// Has the (object, EventArgs) shape, so it can be bound as a handler for events of that
        /// form.
        /// </summary>
        void DataReceived(object sender, EventArgs e);
        void OpenSerialPort();
        void PersistBinaryData(string buffer);
        void PersistScanData();
        /// <summary>
        /// Overload of the parameterless PersistScanData that takes the InfoData to store with the
        /// scans.
        /// </summary>
        void PersistScanData(InfoData infoData);

        SerialPort Port { get; set; }
        event OpenPortHandler PortData;
        event ProcessedDataHandler ProcessedData;
        event TestPortHandler TestPortData;
        event MessageHandler Message;
        
        string AllScans { get; }
        byte[] RawData { get; }
        string ScanDataPath { get; set; }
        string ScannerMessage { get; set; }
        ScannerTypeEnum ScannerType { get; set; }
        List<ScanDataConversion> Scans { get; set; }
        string[] ScansArray { get; }
        event ScanDataHandler SerialData;
        event TimeChangeHandler TimeChanged;
    }

    /// <summary>
    /// A type implementing this must also implement every member of the three interfaces it
    /// extends.
    /// </summary>
    interface IScanDataProvider : IDataProviderFactory, IInfoData, IFindComport
    {
        void CloseAllOpenPorts();
        /// <summary>
        /// The appendData flag is passed alongside the BackgroundWorker that runs the download.
        /// </summary>
        void DownLoadData(bool appendData, BackgroundWorker worker);
        void LoadScanData(bool appendData);
        void LoadXmlScanData(bool appendData);
        bool TestDataPort();

        bool CancelFlag { get; set; }
        int Result { get; set; }
        SerialPort SerialPortSettings { get; set; }
        string DriveLetter();
    }

    interface IFindComport
    {
        void FindComportProcess();
    }
}
