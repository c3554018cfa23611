#region Using

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ScanDownload.Enums;
using BraviRen.Extenders;
using BraviRen.Helpers;
using BraviRen.Properties;
using ScanDownload;

#endregion

namespace BraviRen.Helpers
{
    /// <summary>
    /// Used to simplify the passing of scans around the system
    /// </summary>
    public class ScanDataConversion
    {
        #region Private vars

        //Just the raw bytes
        byte[] _scanDataByteArray;
        //Used to hold data length in case of pixel array calibrations
        public int DataLength { get; set; }

        #endregion

        #region Constructor


        //With the Scan Type argument.
        public ScanTypeEnum ScanType { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ScanDataConversion()
        {
            RawData = "";
            PartMarker = 1;
        }

        /// <summary>
        /// Property implementation for ScannerTypeEnum
        /// </summary>
        public ScannerTypeEnum ScannerType { get; set; }
        /// <summary>
        /// Primarily used by XRay offsets where we only need to work off byte arrays
        /// </summary>
        /// <param name="scanDataType"></param>
        public ScanDataConversion(ScannerTypeEnum scanDataType)
        {
            RawData = "";
            PartMarker = 1;
            ScannerType = scanDataType;
            DataLength = 0;
        }

        public bool HasScanData => _scanDataByteArray != null;

        public List<ScanFunctionsExtender.ChartAverages> ScanAverages => ScanData.ScanAverages();

        public ScanDataConversion(ScannerTypeEnum scanDataType, ICollection<float> data)
        {
            RawData = "";
            PartMarker = 1;
            ScannerType = scanDataType;
            ScanDataByteArray = FloatToBinArray(data);
            DataLength = 0;
        }

        /// <summary>
        /// Constructor used by the ColourImage Function only.  Byte Array passed
        /// directly
        /// </summary>
        /// <param name="scannerDataType">Type of scanner - used in determining how to handle the scan</param>
        /// <param name="rawData">Bytes in the Scan</param>
        public ScanDataConversion(ScannerTypeEnum scannerDataType, byte[] rawData)
        {
            RawData = "";
            PartMarker = 1;
            ScannerType = scannerDataType;
            ScanDataByteArray = rawData;
            DataLength = 0;
        }

        /// <summary>
        /// Used mainly by Offsets to convert a XRay offset string to Bytes
        /// </summary>
        /// <param name="scannerType"></param>
        /// <param name="stringDataArray"></param>
        public ScanDataConversion(ScannerTypeEnum scannerType, string stringDataArray)
        {
            RawData = "";
            PartMarker = 1;
            ScannerType = scannerType;
            // Each comma-separated field must parse as a float, or construction throws.
            var split = stringDataArray.Split(new[] { ',' });
            ScanDataByteArray = StringToRaw(split);
            DataLength = 0;
        }

        /// <summary>
        /// Multi use constructor.  Takes a simple string and converts to whatever data is needed.
        /// </summary>
        /// <param name="scannerType"></param>
        /// <param name="data"></param>
        /// <param name="flag"></param>
        public ScanDataConversion(ScannerTypeEnum scannerType, string data, bool flag)
        {
            PartMarker = 1;
            ScannerType = scannerType;
            RawData = data;
            DataLength = 0;
            // true stores data as text for a float array through ScanDataString. false stores its
            // characters directly as code page 1252 bytes.
            if (flag)// just a string
            {
                ScanDataString = data;
            }
            else //Convert byte array to string data
            {
                ScanDataByteArray = StrToByteArray(data);
            }
        }
        #endregion

        #region Property Arrays

        public int PartMarker { get; set; }

        /// <summary>
        /// Used by the Scan function MARK
        /// </summary>
        internal List<DataPart> GetParts
        {
            get
            {
                _partElement = new List<DataPart>();
                if (ScanData == null) return _partElement;
                var data = ScanData;
                var partial = new List<float>();

                for (var i = 0; i < data.Length; i++)
                {
                    // Any value above zero and at or below PartMarker counts as a marker and is
                    // not included in either neighbouring segment. Zero and negative values are
                    // treated as data.
                    if (data[i] <= PartMarker && (data[i] > 0f))
                    {
                        var partElement = new DataPart(i);

                        // Back-to-back markers, or a marker at index 0, produce no empty segment.
                        if (partial.Count > 0)
                        {
                            partElement.Average = partial.Average();
                            partElement.StDev = StandardDeviation(partial);

                            _partElement.Add(partElement);
                        }

                        partial = new List<float>();
                    }
                    else
                    {
                        partial.Add(data[i]);
                    }
                }
                // An empty scan returns no parts; otherwise the trailing values after the last
                // marker always become a final part, even when none remain.
                if (data.Length == 0) return _partElement;
                double avg;
                try
                {
                    // Average throws on an empty list, so a scan ending in a marker gives a
                    // trailing part with average 0.
                    avg = partial.Average();
                }
                catch (Exception)
                {
                    avg = 0;
                }
                var el = new DataPart(data.Length - 1)
                {
                    Average = avg,
                    StDev = StandardDeviation(partial)
                };
                _partElement.Add(el);
                return _partElement;
            }
        }




        /// <summary>
        /// Sample standard deviation, e.g. 2, 4, 6 gives average 4, squared deviations summing to
        /// 8, and sqrt(8 / 2) = 2.
        /// </summary>
        public static double StandardDeviation(List<float> num)
        {
            try
            {
                var avg = num.Average();
                var sumOfDerivationAverage = num.Sum(t => Math.Pow((t - avg), 2));

                double numberCount = num.Count;
                // Sample deviation divides by n - 1. A single value gives 0/0 = NaN, not an
                // exception, so NaN reaches DataPart.StDev. An empty list throws inside Average
                // and returns 0.
                return Math.Sqrt(sumOfDerivationAverage / (numberCount - 1));
            }
            catch (Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// Multiuse constructor.  Used in Scan CleanXRayNeg.OffSet
        /// </summary>
        /// <param name="scannerType"></param>
        /// <param name="data"></param>
        /// <param name="flag"></param>
        /// <param name="scanType"></param>
        public ScanDataConversion(ScannerTypeEnum scannerType, string data, bool flag, ScanTypeEnum scanType)
        {
            RawData = "";
            PartMarker = 1;
            ScannerType = scannerType;
            if (flag)// just a string
            {
                ScanDataString = data;
            }
            else //Convert byte array to string data
            {
                if (data != null)
                    ScanDataByteArray = StrToByteArray(data);
            }
            ScanType = scanType;
        }

        public ScanDataConversion(ScannerTypeEnum scannerType, float[] data, ScanTypeEnum scanType)
        {
            RawData = "";
            PartMarker = 1;
            ScannerType = scannerType;
            ScanDataByteArray = FloatToBinArray(data);
            // ScanData's setter here sets the byte array a second time, with the same values as
            // the line above.
            ScanData = data;
            ScanType = scanType;
        }

        public ScanDataConversion(ScannerTypeEnum scannerType, byte[] data, ScanTypeEnum scanType)
        {
            RawData = "";
            PartMarker = 1;
            ScannerType = scannerType;
            ScanDataByteArray = data;
            // ScanData's setter rebuilds the byte array from the floats read back from it.
            ScanData = BinArrayToFloat();
            ScanType = scanType;
        }

        public static byte[] StrToByteArray(string str)
        {
            // Code page 1252 maps each byte 0 to 255 to one character and back, so binary scan
            // bytes survive the round trip through a string with RawToString.
            return str == null ? null : Encoding.GetEncoding(1252).GetBytes(str);
        }

        /// <summary>Used by the client dependant
        /// </summary>
        public int Seconds { get; set; }

        public string RawDataConvert
        {
            set
            {
                ScanDataByteArray = StrToByteArray(value);
            }
        }

        public string RawData { get; set; }

        /// <summary>
        /// Constructor used for the Offset Array - byte array with -1 at the end
        /// </summary>
        /// <param name="scannerDataType"></param>
        /// <param name="data"></param>
        public ScanDataConversion(ScannerTypeEnum scannerDataType, string[] data)
        {
            RawData = "";
            PartMarker = 1;
            ScannerType = scannerDataType;
            ScanDataByteArray = StringToRaw(data);
        }

        /// <summary>
        /// Called by constructor to convert the Offset array
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private byte[] StringToRaw(string[] data)
        {
            return FloatToBinArray(StringToFloat(data));
        }

        public string RawToString => _scanDataByteArray == null ? null : Encoding.GetEncoding(1252).GetString(_scanDataByteArray);

        public float[] ScanData
        {
            get
            {
                if (ScanDataFloatArray != null)
                {
                    // With DataLength set, every read of ScanData resizes to that length and
                    // recomputes on each access.
                    return DataLength > 0 ? SameLengthScanData : ScanDataFloatArray;
                }
                return null;
            }
            set
            {
                // Writing goes through the byte array so the bytes and ScanDataFloatArray are
                // rebuilt together. A resized value is stored at its own length.
                ScanDataByteArray = FloatToBinArray(value);
            }
        }

        public float[] ScanDataFloatArray { get; set; }

        /// <summary>
        /// Will take an Array of scans and will re-calculate the size to meet the requirement of the application
        /// </summary>
        public float[] SameLengthScanData
        {
            get
            {
                var scandata = ScanDataFloatArray;
                var sameArray = new float[DataLength];            //This is the value that we want all scans to have
                var currentRows = 0;
                if (scandata != null)                                   //Our current amount of data
                    currentRows = scandata.Length;
                try
                {
                    if (currentRows < DataLength)                         //Length correct - create data values based wrt the interconnect. Can
                    {                                         // use data from last scan or Easy Lite as a guide.
                        // Stretching keeps the first value at index 0 and shares the other
                        // DataLength - 1 slots evenly among the remaining values, each filling up
                        // to index i * (DataLength - 1) / (currentRows - 1), e.g. 3 values to 10
                        // give {a,b,b,b,b,c,c,c,c,c}. An empty source divides by zero, which the
                        // catch turns into the unscaled data.
                        var interpolate = DataLength / currentRows;
                        var count = 1;
                        var orgCount = 1;
                        if (scandata != null)
                        {
                            // The first value is copied once and the rest fill forward from index
                            // 1; the last value ends at DataLength - 1, so count stays inside sameArray.
                            sameArray[0] = scandata[0];
                            for (var i = 1; i < scandata.GetLength(0); i++)
                            {
                                orgCount++;              //counter for smaller dataset 
                                var ltemp = count;
                                for (var j = ltemp; j <= i * (DataLength - 1) / (currentRows - 1); j++)
                                {
                                    sameArray[count] = scandata[orgCount - 1];
                                    count++;
                                }
                            }
                        }
                    }
                    else if (currentRows > DataLength)              //Length incorrect - average the current inputs - different to Unidirectional
                    {                                         //Scans to be quickly averaged as completed wrt. to large amounts of data.
                        var raw = BinArrayToFloat();                             //In Unidirectional, we can -see- what the data should look like as we have real time
                        // Shrinking averages blocks of divisorValue raw values, e.g. 10 values to
                        // 3 gives blocks of 3. When the counter reaches DataLength - 1, that
                        // block takes every remaining value.
                        var divisorValue = raw.Length / DataLength;           //data.  

                        var newScan = new float[DataLength];          //There is a -missing- element in our averaging - we do not consider the 
                        var newScanCounter = 0;                       //In between elements - which should be taken into consideration.
                        var divMax = DataLength - 1;  //also there are issues with the last gap 
                        for (var i = 0; i < raw.Length; )
                        {
                            float temp = 0;
                            var ltemp = i;
                            // A partial block at the end is dropped, so its values never reach the
                            // result.
                            if (raw.Length < ltemp + divisorValue)
                            {
                                break;                                      //averaging is not perfect - 
                            }
                            if (newScanCounter == divMax)
                            {
                                divisorValue = raw.Length - i;
                            }
                            for (var j = ltemp; j < ltemp + divisorValue; j++)
                            {
                                temp += raw[j];
                            }

                            var ftemp = temp / divisorValue;
                            newScan[newScanCounter++] = ftemp;
                            i += divisorValue;

                        }
                        sameArray = newScan;
                    }
                    else
                    {
                        sameArray = BinArrayToFloat();
                    }
                }
                catch (Exception)
                {
                    // Any failure while resizing falls back to the unscaled data rather than
                    // throwing.
                    sameArray = BinArrayToFloat();
                }
                return sameArray;
            }
        }

        public void UpdateScanDataElement(int index, float value)
        {
            var temp = BitConverter.GetBytes(value);
            ScanDataFloatArray[index] = value;
            // Each float occupies 4 bytes in the byte array, so element n starts at byte n * 4.
            // Both arrays must already hold that index.
            index *= 4;
            for (var i = 0; i < 4; i++)
            {
                _scanDataByteArray[i + index] = temp[i];
            }
        }

        public string FloatArrayToString
        {
            get
            {
                var sb = new StringBuilder();
                if (BinArrayToFloat() != null)
                {
                    foreach (var t in BinArrayToFloat())
                    {
                        // '.' is the decimal point whatever the culture, as CopyArray reads it.
                        sb.Append(t.ToString(CultureInfo.InvariantCulture));
                        sb.Append(",");
                    }
                }
                if (sb.Length > 0)
                {
                    // Removes the trailing separator. An empty or null scan gives an empty string.
                    sb.Remove(sb.Length - 1, 1);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Converts a string array into a float array
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public float[] StringToFloat(string[] data)
        {
            var flArr = new float[data.Length];
            for (var i = 0; i < flArr.Length; i++)
            {
                // '.' is the decimal point whatever the culture. Convert.ToSingle throws on text
                // that is not a number; a null entry gives 0.
                flArr[i] = Convert.ToSingle(data[i], CultureInfo.InvariantCulture);
            }
            return flArr;
        }

        public string ScanDataString
        {
            get
            {
                // With DataLength set, the resized data is encoded instead of the stored bytes.
                if (DataLength > 0)
                    return _scanDataByteArray == null ? null : Encoding.GetEncoding(1252).GetString(FloatToBinArray(ScanData));
                return _scanDataByteArray == null ? null : Encoding.GetEncoding(1252).GetString(_scanDataByteArray);
            }
            set
            {
                ScanData = CopyArray.ConvertStringToFloat(value);
            }
        }

        private float[] BinArrayToFloat()
        {
            var binArray = _scanDataByteArray;
            if (binArray == null)
                return null;
            // Trailing bytes that do not fill a whole float are ignored, e.g. 10 bytes give 2
            // floats.
            var flArr = new float[binArray.Length / 4];
            var iCount = 0;
            for (var i = 0; i < flArr.Length; i++)
            {
                flArr[i] = BitConverter.ToSingle(binArray, iCount);
                iCount += 4;
            }
            return flArr;
        }

        public int[] BinArrayToInt()
        {
            var binArray = _scanDataByteArray;
            if (binArray == null)
                return null;
            var flArr = new int[binArray.Length / 4];
            var iCount = 0;
            for (var i = 0; i < flArr.Length; i++)
            {
                flArr[i] = BitConverter.ToInt32(binArray, iCount);
                iCount += 4;
            }
            return flArr;
        }

        public double[] BinArrayToDouble()
        {
            var binArray = _scanDataByteArray;
            if (binArray == null)
                return null;
            // Reads the same bytes as 8-byte doubles, so the result has half as many elements as
            // the float view.
            var flArr = new double[binArray.Length / 8];
            var iCount = 0;
            for (var i = 0; i < flArr.Length; i++)
            {
                flArr[i] = BitConverter.ToDouble(binArray, iCount);
                iCount += 8;
            }
            return flArr;
        }

        private static byte[] FloatToBinArray(ICollection<float> data)
        {
            if (data == null)
                return null;
            // Each float becomes its 4 BitConverter bytes in machine byte order, so
            // BinArrayToFloat on the same machine restores them exactly.
            var bytes = new byte[data.Count * 4];
            var iCount = 0;
            foreach (var temp in data.Select(BitConverter.GetBytes))
            {
                for (var i = 0; i < 4; i++)
                {
                    bytes[i + iCount] = temp[i];
                }
                iCount += 4;
            }
            return bytes;
        }

        public byte[] ScanDataByteArray
        {
            get
            {
                return _scanDataByteArray;
            }
            set
            {
                _scanDataByteArray = value;
                // The float view is rebuilt on every assignment so the two arrays stay in step; a
                // null byte array clears it.
                ScanDataFloatArray = BinArrayToFloat();
            }
        }
        #endregion
        /// <summary>
        /// For debugging raw scans
        /// </summary>
        public void WriteToFile()
        {
            // Appends to a file named after the scanner type in the working directory, one scan
            // per line ending in #.
            using (var writer = new System.IO.StreamWriter(string.Format("{0}.txt", ScannerType), true))
            {
                writer.Write(FloatArrayToString);
                writer.WriteLine("#");
            }
        }
        /// <summary>
        /// For debugging raw scans read.
        /// </summary>
        /// <param name="fileName"></param>
        public void GetFromFile(string fileName)
        {

        }
        /// <summary>
        /// Used by MARK function
        /// </summary>
        private List<DataPart> _partElement;

    }
}
