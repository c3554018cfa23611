/*
 * Payload for scan events and worker progress: scanner type, port name, message, step number and
 * the current scan.
 */
using System;
using ScanDownload.Enums;

namespace ScanDownload.Events {
    public class ScanEventArgs : EventArgs {
        public ScannerTypeEnum ScannerType { get; set; }
        public string ComPortName { get; set; }

        public string Message { get; set; }
        public int ProcessNumber { get; set; }
        /// <summary>
        /// Passes through to ScanData, so it throws NullReferenceException while ScanData is null,
        /// as after the parameterless constructor.
        /// </summary>
        public byte[] BinData {
            get { return ScanData.ScanDataByteArray; }
            set { ScanData.ScanDataByteArray = value; }
        }
        public ScanEventArgs() {
            ScanData = null;
        }
        public ScanDataConversion ScanData { get; set; }
        public ScanEventArgs(ScanDataConversion sdc) {
            ScanData = sdc;
        }
    }
}
