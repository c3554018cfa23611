/*
 * Scan-data exception; both constructors put a fixed connection-check text in front of the
 * message, and one also keeps an inner exception.
 */
using System;

namespace ScanDownload.Exceptions {
    [Serializable]
    public class DataException : Exception {
        public DataException(string message) : base("Invalid Data Transmission...Check Connection - " + message) {
            
        }
        public DataException(string message, Exception inner)
            : base("Invalid Data Transmission...Check Connection - " + message, inner) {}
    }
}
