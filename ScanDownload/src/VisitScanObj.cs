namespace ScanDownload
{
    /// <summary>
    /// A scan definition given by the caller; definition n is applied to downloaded scan n.
    /// </summary>
    public class VisitScanObj
    {
        public long ScanDescriptionId { get; set; }
        public double MoistureMax { get; set; }
        public double MoistureMin { get; set; }
        public string ScanType { get; set; }
        public int PositionNumber { get; set; }
        public string Title { get; set; }
    }
}
