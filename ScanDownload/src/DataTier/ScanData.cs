using System.Collections.Generic;

namespace ScanDownload.DataTier
{
    /// <summary>
    /// The columns of one Cytenia scan file, one value per data line.
    /// </summary>
    internal class ScanData
    {
        public List<float> Press { get; } = new List<float>();
        public List<float> Perm { get; } = new List<float>();
        public List<float> Trigger { get; } = new List<float>();
        public List<float> Temperature { get; } = new List<float>();
    }
}
