/*
 * Attribute holding one string, set by its constructor and read only through Value.
 */
using System;

namespace ScanDownload.Enums {
    public class StringValueAttribute : Attribute {

        private string _value;
        public StringValueAttribute(string value) {
            _value = value;
        }
        public string Value{
            get { return _value; }
        }
    }
}
