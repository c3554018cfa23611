using System.Collections.Generic;
using System.Globalization;

namespace ScanDownload
{
    /// <summary>
    /// Conversions shared by the ScanDataConversion classes of ScanDownload and BraviRen.
    /// </summary>
    public static class CopyArray
    {
        /// <summary>
        /// Parses comma-separated scanner text such as "12.5,13,0.8," into floats. The text comes
        /// from the device, so '.' is the decimal point whatever the culture. Entries that are
        /// empty (a trailing comma, a comma at the end of a joined block) or not numbers (port
        /// test replies) are left out, so such text gives an empty array instead of throwing.
        /// </summary>
        public static float[] ConvertStringToFloat(string data)
        {
            var values = new List<float>();
            foreach (var entry in data.Split(','))
            {
                float value;
                if (float.TryParse(entry.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    values.Add(value);
            }
            return values.ToArray();
        }
    }
}
