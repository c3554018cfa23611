/*
 * Formats floats one per CRLF-ended line, in current-culture form, then appends the "0000,00"
 * terminator that ParseScanData cuts off.
 */
using System.Collections.Generic;
using System.Text;

namespace ScanDownload.DataTier {
    public static class ListExtensions {
        public static StringBuilder ArrayToStringBuilder(this List<float> data) {
            var sb = new StringBuilder("");
            foreach (var t in data) {
                sb.Append(t);
                sb.Append("\r\n");
            }
            sb.Append("0000,00");
            return sb;
        }

    }
}
