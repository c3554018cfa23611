/*
 * Holds one scan as a serializable record: its label, header, scanner type, scan type and raw scan
 * text, with ScanType defaulting to "M" and a new HeaderData created for each instance.
 */
using System;
using ScanDownload.Enums;

namespace ScanDownload.DataTier
{
    [Serializable]
    public class Data :ICloneable
    {
        /// <summary>
        /// Gets and Sets Data properties 
        /// </summary>
        public Data()
        {
            ScanType = "M"; //scan Type Macroscan or Microscan
            HeaderData = new HeaderData();
        }

        object ICloneable.Clone()
        {
            // MemberwiseClone is shallow, so the clone and the original share one HeaderData
            // object, and a header change through either shows in both.
            return MemberwiseClone();
        }

        public string Label { get; set; }

        public HeaderData HeaderData { get; set; }

        public ScannerTypeEnum ScannerType { get; set; }
        
        public string ScanType { get; set; }

        public string StrScanData { get; set; }
    }
}
