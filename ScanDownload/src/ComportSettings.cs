/*
 * Groups a scanner type, a scan marker string and a SerialPort, which the constructor creates so
 * ComPort starts out non-null.
 */
using System.IO.Ports;
using ScanDownload.Enums;

namespace ScanDownload
{
    public class ComportSettings : IComportSettings
    {
        public ComportSettings()
        {
            ComPort = new SerialPort();
        }
        public ScannerTypeEnum ScannerType { get; set; }

        public string ScanMarker { get; set; }

        public SerialPort ComPort { get; set; }
        public void ReadData()
        {

        }
    }
}
