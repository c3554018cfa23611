using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace ScanDownload.DataTier
{
    /// <summary>
    /// The scan cache file "&lt;ScannerType&gt;.xml": the list of Data records written by
    /// PersistScanData and read back by each provider's LoadXmlScanData, through XmlSerializer.
    /// </summary>
    public class XmlData
    {
        private readonly List<Data> _scanDataList;

        /// <summary>
        /// For reading a cache file with DeserializeObject.
        /// </summary>
        public XmlData()
        {
        }

        /// <summary>
        /// For writing the given records with ToXml.
        /// </summary>
        public XmlData(List<Data> scanDataList)
        {
            _scanDataList = scanDataList;
        }

        /// <summary>
        /// The records as UTF-8 XML text, the encoding the caller's StreamWriter writes.
        /// </summary>
        public string ToXml()
        {
            using (var stream = new MemoryStream())
            {
                new XmlSerializer(typeof(List<Data>)).Serialize(stream, _scanDataList);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Reads a file written from ToXml. A missing or malformed file throws.
        /// </summary>
        public ScanDataXml DeserializeObject(string path)
        {
            using (var reader = new StreamReader(path))
            {
                return new ScanDataXml
                {
                    ScanDataList = (List<Data>)new XmlSerializer(typeof(List<Data>)).Deserialize(reader)
                };
            }
        }
    }

    /// <summary>
    /// The records read from a cache file.
    /// </summary>
    public class ScanDataXml
    {
        public List<Data> ScanDataList { get; set; }
    }
}
