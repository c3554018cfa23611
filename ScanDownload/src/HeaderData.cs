/*
 * Holds descriptive fields for one scan and can copy itself. The constructor gives defaults: one
 * part, raw data present, empty comments and profile, the current local time and unit type "GSM".
 * Clone returns the typed result of the explicit ICloneable.Clone.
 */
using System;

namespace ScanDownload
{
    public class HeaderData : ICloneable
    {
        public HeaderData()
        {
            Parts = 1;
            HasRawData = true;
            Comments = "";
            TimeStamp = DateTime.Now;
            UnitType = "GSM";
            ScanProfile = "";
        }

        public HeaderData Clone()
        {
            return (HeaderData)((ICloneable)this).Clone();
        }
        object ICloneable.Clone()
        {
            // Each field is a value type or a string, so the member-wise copy can be edited
            // without changing the source.
            return MemberwiseClone();
        }
        public int Parts { get; set; }
        public bool HasRawData { get; set; }
        public string Comments { get; set; }
        public DateTime TimeStamp { get; set; }
        public string Version { get; set; }
        public string VtsrVersion { get; set; }
        public string Name { get; set; }
        public int MillNumber { get; set; }
        public string MillName { get; set; }
        public int MachineNumber { get; set; }
        public int PositionNumber { get; set; }
        public double Max { get; set; }
        public double Min { get; set; }
        public string ScanProfile { get; set; }
        public long ScanDescriptionId { get; set; }
        public string UnitType { get; set; }
        public string ScanType { get; set; }
    }
}
