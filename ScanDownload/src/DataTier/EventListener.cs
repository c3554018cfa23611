/*
 * Holds a data provider and subscribes to its SerialData event with a handler that does nothing
 * with the data.
 */
using System;
namespace ScanDownload.DataTier {
    class EventListener {
        private readonly DataProviderFactory _dpf;
        public EventListener(DataProviderFactory dpf) {
            _dpf = dpf;
            _dpf.SerialData += SerialDataChanged;
        }
        /// <summary>
        /// DataProviderFactory raises SerialData with the scanner type as sender, and DataReceived
        /// passes null arguments.
        /// </summary>
        private void SerialDataChanged(object sender, EventArgs e) {
        }
    }
}
