/*
 * Groups a serial port, scanner type and scan marker with a ReadData call for one scanner.
 */
using System.IO.Ports;

using ScanDownload.Enums;

namespace ScanDownload
{
    interface IComportSettings
    {
        SerialPort ComPort { get; set; }
        ScannerTypeEnum ScannerType { get; set; }
        string ScanMarker { get; set; }
        void ReadData();
    }
}
