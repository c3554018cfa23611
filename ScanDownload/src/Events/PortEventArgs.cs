/*
 * Event data carrying a serial port, fixed at construction, and a settable message.
 */
using System;
using System.IO.Ports;

namespace ScanDownload.Events {
    public class PortEventArgs : EventArgs {
        public readonly SerialPort SerialPort;
        public PortEventArgs(SerialPort serialPort) {
            SerialPort = serialPort;
        }
        public string Message { get; set; }
    }
}
