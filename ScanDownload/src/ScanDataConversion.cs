using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ScanDownload.Enums;
using ScanDownload.DataTier;
using ScanDownload.Properties;

namespace ScanDownload
{
    /// <summary>
    /// Holds one scan as little-endian float bytes in ScanDataByteArray, with ScanDataFloatArray
    /// decoded from them on every set of the byte array.
    /// </summary>
    public class ScanDataConversion : Data, ICloneable
    {
        private byte[] _scanDataByteArray;
        List<DataPart> _partElement;
        public int DataLength { get; set; }

        public ScanDataConversion()
        {
            RawData = "";
            PartMarker = 1;
        }
        public ScanDataConversion(ScannerTypeEnum scanDataType)
        {
            RawData = "";
            PartMarker = 1;
            ScannerType = scanDataType;
            DataLength = 0;
        }

        public ScanDataConversion ShallowCopy()
        {
            return (ScanDataConversion)((ICloneable)this).Clone();
        }

        object ICloneable.Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Deep copy of the bytes, the float array, the header and the scan's type and length.
        /// </summary>
        public ScanDataConversion Clone()
        {
            ScanDataConversion scanDataCopy = new ScanDataConversion();
            if (ScanDataByteArray != null)
            {
                scanDataCopy.ScanDataByteArray = new byte[this.ScanDataByteArray.GetLength(0)];
                for (int i = 0; i < this.ScanDataByteArray.GetLength(0); i++)
                {
                    scanDataCopy.ScanDataByteArray[i] = this.ScanDataByteArray[i];
                }
            }
            // Assigned after the byte copy because setting ScanDataByteArray already rebuilt the
            // float array. This line replaces it with a copy of the source's array.
            scanDataCopy.ScanDataFloatArray = (float[])this.ScanDataFloatArray?.Clone();
            scanDataCopy.ScannerType = ScannerType;
            scanDataCopy.DataLength = DataLength;
            scanDataCopy.ScanType = ScanType;
            scanDataCopy.Index = this.Index;
            scanDataCopy.RawData = RawData;
            scanDataCopy.Seconds = Seconds;
            scanDataCopy.PartMarker = PartMarker;
            scanDataCopy.HeaderData = this.HeaderData.Clone();
            return scanDataCopy;
        }

        /// <summary>
        /// Indicates whether the SCAN DATA contains actual tensile values or not 
        /// </summary>
        /// <returns>true is it contains data</returns>
        public bool HasScanData
        {
            get
            {
                return _scanDataByteArray != null;
            }
        }

        public ScanDataConversion(ScannerTypeEnum scanDataType, ICollection<float> data)
            : this(scanDataType)
        {
            ScanDataByteArray = FloatToBinArray(data);
        }

        public ScanDataConversion(ScannerTypeEnum scannerDataType, byte[] rawData)
        {
            RawData = "";
            PartMarker = 1;
            ScannerType = scannerDataType;
            ScanDataByteArray = rawData;
            DataLength = 0;
        }

        public ScanDataConversion(ScannerTypeEnum scannerType, string stringDataArray)
        {
            RawData = "";
            PartMarker = 1;
            ScannerType = scannerType;
            string[] arrData = stringDataArray.Split(',');
            ScanDataByteArray = StringToRaw(arrData);
            DataLength = 0;
        }

        /// <summary>
        /// Converts string data or raw data to the scandata
        /// </summary>
        /// <param name="scannerType">Enum</param>
        /// <param name="data">String data</param>
        /// <param name="flag">Pass true if data is ascii comma seperated</param>
        public ScanDataConversion(ScannerTypeEnum scannerType, string data, bool flag)
        {
            PartMarker = 1;
            ScannerType = scannerType;
            RawData = data;
            DataLength = 0;
            if (flag)
            {
                ScanDataString = data;
            }
            else
            {
                ScanDataByteArray = StrToByteArray(data);
            }
        }

        /// <summary>
        /// Marks the parts for the data produced by a macro
        /// </summary>
        public int PartMarker { get; set; }
        /// <summary>
        /// Gets all the parts in the Scan File
        /// </summary>
        internal List<DataPart> GetParts
        {
            get
            {
                // Rebuilt on every read, so each call returns a fresh list.
                _partElement = new List<DataPart>();
                if (ScanData != null)
                {
                    float[] data = ScanData;
                    List<float> num = new List<float>();
                    for (int i = 0; i < data.Length; i++)
                    {
                        // A value in (0, PartMarker] is a part boundary and is not included in any
                        // average. With PartMarker 1, data {5,7,0.5,9,11} gives a part at index 2
                        // averaging 6 and a last part averaging 10.
                        if ((data[i] <= PartMarker) && data[i] > 0)
                        {
                            DataPart dataPart = new DataPart(i);
                            // Two markers in a row, or a marker at index 0, close an empty part
                            // and no DataPart is added for it.
                            if (num.Count > 0)
                            {
                                dataPart.Average = num.Average();
                                dataPart.StDev = StandardDeviation(num);
                                _partElement.Add(dataPart);
                            }
                            num = new List<float>();
                        }
                        else
                        {
                            num.Add(data[i]);
                        }
                    }
                    // The tail after the last marker always becomes a part ending at the last
                    // index. If it is empty, Average throws and the average falls back to 0.
                    if (data.Length != 0)
                    {
                        double average;
                        try
                        {
                            average = num.Average();
                        }
                        catch (Exception)
                        {
                            average = 0;
                        }

                        DataPart dataPart = new DataPart(data.Length - 1)
                        {
                            Average = average,
                            StDev = StandardDeviation(num)
                        };
                        _partElement.Add(dataPart);
                    }
                }
                return _partElement;
            }
        }

        /// <summary>
        /// Sample standard deviation using n-1. For an empty list, Average throws and 0 is
        /// returned. One value gives 0/0, which is NaN, not 0.
        /// </summary>
        public static double StandardDeviation(List<float> num)
        {
            try
            {
                double avg = num.Average();
                double sum = num.Sum(t => Math.Pow(t - avg, 2));
                double numCount = num.Count;
                return Math.Sqrt((sum) / (numCount - 1));
            }
            catch (Exception)
            {
                return 0;
            }
            
        }

        /// <summary>
        /// A true flag parses data as comma-separated text. Otherwise its characters become raw
        /// bytes through code page 1252, and null data leaves the scan empty.
        /// </summary>
        public ScanDataConversion(int index,string name, ScannerTypeEnum scannerType, string data,bool flag, string scanType) 
            : this(scannerType)
        {
            PartMarker = 1;
            Index = index;
            HeaderData.Name = name;

            if (flag)
            {
                ScanDataString = data;
            }
            else if (data != null)
            {
                ScanDataByteArray = StrToByteArray(data);
            }
            ScanType = scanType;
        }
        public ScanDataConversion(int index, string name, ScannerTypeEnum scannerType, float[] data, string scanType)
            : this(scannerType)
        {
            PartMarker = 1;
            Index = index;
            HeaderData.Name = name;
            ScanDataByteArray = FloatToBinArray(data);
            // This setter re-encodes the same floats, so the byte array is built twice.
            ScanData = data;
            ScanType = scanType;
        }
        public ScanDataConversion(int index, string name, ScannerTypeEnum scannerType, byte[] data, string scanType)
            : this(scannerType)
        {
            PartMarker = 1;
            Index = index;
            HeaderData.Name = name;
            ScanDataByteArray = data;
            // ScanDataByteArray has already decoded the floats, so this round-trips them back into
            // bytes.
            ScanData = BinArrayToFloat();
            ScanType = scanType;
        }
        /// <summary>
        /// Converts a string to a BYTE ARRAY
        /// </summary>
        /// <param name="str">string</param>
        /// <returns>Byte array</returns>
        private static byte[] StrToByteArray(string str)
        {
            if (str == null) return null;
            // Code page 1252 maps each char to one byte, so bytes received as text keep their
            // positions. Four chars make one float.
            var encoding = Encoding.GetEncoding(1252);
            return encoding.GetBytes(str);
        }
        /// <summary>
        /// Returns Seconds, Since the read was last scan data is contained in one second
        /// </summary>
        public int Seconds { get; set; }

        /// <summary>
        /// Sets raw data
        /// </summary>
        public string RawDataConvert { set { ScanDataByteArray = StrToByteArray(value); } }
        /// <summary>
        /// Gets string value of the SCAN DATA
        /// </summary>
        public string RawData { get; set; }

        /// <summary>
        /// Converts a string array to Scandata
        /// </summary>
        /// <param name="scannerDataType">Enum</param>
        /// <param name="data">String array scan data</param>
        public ScanDataConversion(ScannerTypeEnum scannerDataType, string[] data)
        {
            RawData = "";
            PartMarker = 1;
            ScannerType = scannerDataType;
            ScanDataByteArray = StringToRaw(data);
        }
        /// <summary>
        /// Get the scanDataIndex
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// Converts string to a byte array
        /// </summary>
        /// <param name="data">string</param>
        /// <returns>byte[]</returns>
        private byte[] StringToRaw(string[] data)
        {
            return FloatToBinArray(StringToFloat(data));
        }
        /// <summary>
        /// Gets RAW string Data
        /// </summary>
        public string RawToString
        {
            get
            {
                if (_scanDataByteArray == null)
                    return null;
                var encoding = Encoding.GetEncoding(1252);
                return encoding.GetString(_scanDataByteArray);
            }
        }
        /// <summary>
        /// Gets the SCANDATA
        /// </summary>
        public float[] ScanData
        {
            get
            {
                if (ScanDataFloatArray == null) return null;
                // Once DataLength is set, callers get the resized copy, not the stored floats.
                return DataLength > 0 ? SameLengthScanData : ScanDataFloatArray;

            }
            set => ScanDataByteArray = FloatToBinArray(value);
        }

        public float [] ScanDataFloatArray { get; set; }
        /// <summary>
        /// Returns the scandata resized to DataLength
        /// </summary>
        public float[] SameLengthScanData
        {
            // Stretches or shrinks the floats to exactly DataLength values. Any exception falls
            // back to the unresized data, so the length may differ from DataLength.
            get
            {
                float[] scandata = ScanDataFloatArray;
                float[] sameArray = new float[DataLength];
                int length = 0;
                if (scandata != null)
                {
                    length = scandata.Length;
                }
                
                try
                {
                    if (length < DataLength)
                    {
                        // An empty scan divides by zero here, and the catch returns null from
                        // BinArrayToFloat or an empty array.
                        int interpolate = DataLength / length;
                        int count = 1;
                        int orgCount = 1;
                        if (scandata != null)
                        {
                            sameArray[0] = scandata[0];
                            for (int i = 1; i < scandata.GetLength(0); i++)
                            {
                                orgCount++;
                                int c = count;
                                // The values after the first share the DataLength - 1 slots
                                // evenly, each filling up to index i * (DataLength - 1) /
                                // (length - 1). With 3 values and DataLength 7 the result is
                                // {a,b,b,b,c,c,c}; with DataLength 8 it is {a,b,b,b,c,c,c,c}.
                                for (int j = c; j <= i * (DataLength - 1) / (length - 1); j++)
                                {
                                    sameArray[count] = scandata[orgCount - 1];
                                    count++;
                                }
                            }
                        }

                    }
                    else if (length > DataLength)
                    {
                        sameArray = BinArrayToFloat();
                            // Integer block size for averaging. 10 values into DataLength 3 gives
                            // skip 3.
                            int skip = sameArray.Length / DataLength;
                        float[] averaged = new float[DataLength];

                        int curCount = 0;
                        // Once curCount reaches DataLength minus one, that block takes all the
                        // remaining values so the tail is not dropped.
                        int maxCount = DataLength - 1;



                        for (int i = 0; i < sameArray.Length; i++)
                        {
                            float sum = 0;
                            int start = i;

                            // Stops when a full block no longer fits, so leftover values past the
                            // last whole block are ignored unless the settings rule above absorbed
                            // them.
                            if (sameArray.Length < (start) + skip) break;

                            if (curCount == maxCount)
                            {
                                skip = sameArray.Length - i;
                            }

                            for (int j = start; j < (start) + skip; j++)
                            {
                                sum += sameArray[j];
                            }

                            float average = sum / skip;
                            averaged[curCount] = average;
                            curCount++;
                                // Jumps to the start of the next block. The loop's own increment
                                // adds the final one.
                                i = i +  skip - 1;
                        }
                        sameArray = averaged;

                    }
                    else
                    {
                        sameArray = BinArrayToFloat();
                    }
                }
                catch(Exception)
                {
                    sameArray = BinArrayToFloat();
                }
                
                return sameArray;
            }
        }
        /// <summary>
        /// Updates a particular element in the scandata
        /// </summary>
        /// <param name="index">Index</param>
        /// <param name="value">value</param>
        public void UpdateScanDataElement(int index, float value)
        {
            // Updates both the float array and the matching four bytes so the two views stay in
            // step. Index must be within range for both.
            byte[] bytearr = BitConverter.GetBytes(value);
            ScanDataFloatArray[index] = value;
            index = index * 4;
            for (int i = 0; i < 4; i++)
            {
                _scanDataByteArray[i + index] = bytearr[i];
            }
        }
        /// <summary>
        /// Returns a comma saperated float array
        /// </summary>
        public string FloatArrayToString 
        {
            get
            {
                StringBuilder str = new StringBuilder();
                // Each call to BinArrayToFloat decodes the whole array again.
                if (BinArrayToFloat() != null)
                {
                    foreach (float f in BinArrayToFloat())
                    {
                        str.Append(f.ToString(CultureInfo.InvariantCulture));
                        str.Append(",");
                    }
                }

                // Drops the trailing comma. An empty or null scan gives "".
                if (str.Length > 0)
                {
                    str.Remove(str.Length - 1, 1);
                }
                return str.ToString();
            }
        }
        /// <summary>
        /// Converts a string array to a float array
        /// </summary>
        /// <param name="data">data</param>
        /// <returns></returns> 
        public float[] StringToFloat(string[] data)
        {
            float[] floArr = new float[data.Length];
            for (int i = 0; i < floArr.Length; i++)
            {
                // Parsing uses the current culture, so decimal separators must match it. A blank
                // or bad entry throws.
                floArr[i] = Convert.ToSingle(data[i]);
            }
            return floArr;
        }
        /// <summary>
        /// Gets string value of the SCAN DATA
        /// </summary>
        public string ScanDataString
        {
            get
            {
                // Get the data string only after the max has been implemented
                if (DataLength > 0)
                {
                    // Returns the resized floats encoded as 1252 text, so the string length is
                    // DataLength times four.
                    if (ScanDataByteArray == null)
                        return null;
                    var encoding = Encoding.GetEncoding(1252);
                    return encoding.GetString(FloatToBinArray(ScanData));
                }
                else
                {
                    if (ScanDataByteArray == null) return null;
                    var encoding = Encoding.GetEncoding(1252);
                    return encoding.GetString(ScanDataByteArray);    
                }
                
            }
            set => ScanData = CopyArray.ConvertStringToFloat(value);
        }
        /// <summary>
        /// Converts a byte array to a float array
        /// </summary>
        private float[] BinArrayToFloat()
        {
            byte[] data = _scanDataByteArray;
            if (data == null)
                return null;
            // Any trailing bytes short of a full four are ignored, e.g. 10 bytes give 2 floats.
            float[] floats = new float[data.Length / 4];
            int j = 0;
            for (int i = 0; i < floats.Length; i++)
            {
                floats[i] = BitConverter.ToSingle(data, j);
                j = j + 4;
            }
            return floats;
        }
        /// <summary>
        /// Converts a byte array to int
        /// </summary>
        /// <returns>int[]</returns>
        public int[] BinArrayToInt()
        {
            byte[] data = _scanDataByteArray;
            if (data == null)
                return null;
            // Reads the same bytes as ints rather than floats. The values come out different
            // unless the data was written as ints.
            int[] integers = new int[data.Length / 4];
            int j = 0;
            for (int i = 0; i < integers.Length; i++)
            {
                integers[i] = BitConverter.ToInt32(data, j);
                j = j + 4;
            }
            return integers;
        }
        /// <summary>
        /// Converts a byte array to double
        /// </summary>
        /// <returns>Double </returns>
        public double[] BinArrayToDouble()
        {
            byte[] data = _scanDataByteArray;
            if (data == null)
                return null;
            double[] doubles = new double[data.Length / 8];
            int j = 0;
            for (int i = 0; i < doubles.Length; i++)
            {
                doubles[i] = BitConverter.ToDouble(data, j);
                j = j + 8;
            }
            return doubles;
        }
        /// <summary>
        /// Convert a float array to a byte array
        /// </summary>
        /// <param name="data">float </param>
        /// <returns>byte[]</returns>
        private static byte[] FloatToBinArray(ICollection<float> data)
        {
            if (data == null)
                return null;
            var bytes = new byte[data.Count * 4];
            var count = 0;
            foreach (float f in data)
            {
                byte[] arr = BitConverter.GetBytes(f);
                for (int i = 0; i < 4; i++)
                {
                    bytes[i + count] = arr[i];
                }
                count = count + 4;
            }
            return bytes;
        }
        /// <summary>
        /// Get and set byte array scan data.
        /// </summary>
        public byte[] ScanDataByteArray
        {
            get => _scanDataByteArray;
            set
            {
                // The float view is rebuilt on every set. A null value clears both views.
                _scanDataByteArray = value;
                ScanDataFloatArray = BinArrayToFloat();
            }
        }
        /// <summary>
        /// Debug a float array write to a file
        /// </summary>
        public void WriteToFile()
        {
            // Appends to a file named after the scanner type in the working directory, with "#"
            // ending each scan.
            using (var streamWriter = new System.IO.StreamWriter($"{ScannerType}.txt", true))
            {
                streamWriter.Write(FloatArrayToString);
                streamWriter.WriteLine("#");
            }
        }

        public void GetFromFile(string fileName)
        {

        }
    }
}
