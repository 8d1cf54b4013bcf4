// Plain stand-in for JsonFx 1.x (JsonFx.Json): JsonWriter writes an object graph as JSON text
// into a StringBuilder (dictionaries and objects as JSON objects, enums by name, reals in
// round-trip form so 5.0 is written as 5).
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace JsonFx.Json {
    public class JsonWriter {
        private readonly StringBuilder _sb;

        public JsonWriter(StringBuilder sb) {
            _sb = sb;
        }

        public void Write(object value) {
            if (value == null) {
                _sb.Append("null");
            } else if (value is string || value is char) {
                WriteString(value.ToString());
            } else if (value is bool) {
                _sb.Append((bool)value ? "true" : "false");
            } else if (value is Enum) {
                WriteString(value.ToString());
            } else if (value is float || value is double) {
                double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (double.IsNaN(d) || double.IsInfinity(d)) {
                    _sb.Append("null");
                } else {
                    _sb.Append(value is float ? ((float)value).ToString("R", CultureInfo.InvariantCulture) : d.ToString("R", CultureInfo.InvariantCulture));
                }
            } else if (value.GetType().IsPrimitive || value is decimal) {
                _sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            } else if (value is IDictionary) {
                WriteDictionary((IDictionary)value);
            } else if (value is IEnumerable) {
                WriteArray((IEnumerable)value);
            } else {
                // A DateTime also reaches this branch and is written as an object of its public
                // fields and properties, whereas JsonFx writes a DateTime as an ISO 8601 string.
                WriteObject(value);
            }
        }

        private void WriteDictionary(IDictionary dic) {
            _sb.Append('{');
            bool first = true;
            foreach (DictionaryEntry entry in dic) {
                if (!first) _sb.Append(',');
                first = false;
                WriteString(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                _sb.Append(':');
                Write(entry.Value);
            }
            _sb.Append('}');
        }

        private void WriteArray(IEnumerable items) {
            _sb.Append('[');
            bool first = true;
            foreach (object item in items) {
                if (!first) _sb.Append(',');
                first = false;
                Write(item);
            }
            _sb.Append(']');
        }

        /// <summary>
        /// Public fields, then public readable properties.
        /// </summary>
        private void WriteObject(object obj) {
            _sb.Append('{');
            bool first = true;
            Type type = obj.GetType();
            // Members are written with no check for the JsonIgnore or JsonName attributes, which
            // JsonFx honours to skip or rename a field or property.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                if (!first) _sb.Append(',');
                first = false;
                WriteString(field.Name);
                _sb.Append(':');
                Write(field.GetValue(obj));
            }
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
                if (!property.CanRead || property.GetIndexParameters().Length > 0) continue;
                if (!first) _sb.Append(',');
                first = false;
                WriteString(property.Name);
                _sb.Append(':');
                Write(property.GetValue(obj, null));
            }
            _sb.Append('}');
        }

        private void WriteString(string s) {
            _sb.Append('"');
            foreach (char c in s) {
                switch (c) {
                    case '"': _sb.Append("\\\""); break;
                    case '\\': _sb.Append("\\\\"); break;
                    case '\b': _sb.Append("\\b"); break;
                    case '\f': _sb.Append("\\f"); break;
                    case '\n': _sb.Append("\\n"); break;
                    case '\r': _sb.Append("\\r"); break;
                    case '\t': _sb.Append("\\t"); break;
                    default:
                        if (c < ' ') {
                            _sb.Append("\\u").Append(((int)c).ToString("x4"));
                        } else {
                            _sb.Append(c);
                        }
                        break;
                }
            }
            _sb.Append('"');
        }
    }
}
