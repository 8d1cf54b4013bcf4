// Plain stand-in for JsonFx 1.x (JsonFx.Json): JsonDataReader reads JSON text into the types
// JsonFx 1.x gives: objects become Dictionary<string, object> (or the requested dictionary or
// class), arrays become a typed array when every item has the same type and object[] otherwise
// (always when empty), integers become int (long past Int32), other numbers double.
// The text itself is parsed by System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace JsonFx.Json {
    public class JsonDataReader {
        /// <summary>
        /// In this stub only AllowNullValueTypes is read from these settings; JsonFx also acts on
        /// others, such as TypeHintName, which it uses to pick the class to build.
        /// </summary>
        private readonly JsonReaderSettings _settings;

        public JsonDataReader(JsonReaderSettings settings) {
            _settings = settings;
        }

        /// <summary>
        /// Empty text gives null. Malformed text, or a value that can't become the type, throws.
        /// </summary>
        public object Deserialize(TextReader input, Type type) {
            string text = input.ReadToEnd();
            if (text.Trim().Length == 0) {
                return Coerce(null, type);
            }
            JsonDocumentOptions options = new JsonDocumentOptions();
            options.CommentHandling = JsonCommentHandling.Skip;
            options.AllowTrailingCommas = true;
            using (JsonDocument doc = JsonDocument.Parse(text, options)) {
                return Coerce(Read(doc.RootElement), type);
            }
        }

        private static object Read(JsonElement e) {
            switch (e.ValueKind) {
                case JsonValueKind.Object:
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) {
                        dic[p.Name] = Read(p.Value);
                    }
                    return dic;
                case JsonValueKind.Array:
                    List<object> items = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) {
                        items.Add(Read(item));
                    }
                    return ToTypedArray(items);
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    string raw = e.GetRawText();
                    int i;
                    long l;
                    if (raw.IndexOfAny(new char[] { '.', 'e', 'E' }) < 0) {
                        if (int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
                        if (long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
                    }
                    return double.Parse(raw, NumberStyles.Float, CultureInfo.InvariantCulture);
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static Array ToTypedArray(List<object> items) {
            Type itemType = null;
            foreach (object item in items) {
                Type t = item == null ? null : item.GetType();
                if (t == null || (itemType != null && itemType != t)) {
                    itemType = typeof(object);
                    break;
                }
                itemType = t;
            }
            Array array = Array.CreateInstance(itemType ?? typeof(object), items.Count);
            for (int i = 0; i < items.Count; i++) {
                array.SetValue(items[i], i);
            }
            return array;
        }

        private object Coerce(object value, Type type) {
            if (type == null || type == typeof(object)) {
                return value;
            }
            if (value == null) {
                if (type.IsValueType && Nullable.GetUnderlyingType(type) == null) {
                    if (!_settings.AllowNullValueTypes) {
                        throw new JsonException("null is not a " + type.Name);
                    }
                    return Activator.CreateInstance(type);
                }
                return null;
            }
            if (type.IsInstanceOfType(value)) {
                return value;
            }
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsArray && value is Array) {
                Array source = (Array)value;
                Type itemType = type.GetElementType();
                Array array = Array.CreateInstance(itemType, source.Length);
                for (int i = 0; i < source.Length; i++) {
                    array.SetValue(Coerce(source.GetValue(i), itemType), i);
                }
                return array;
            }
            if (value is Dictionary<string, object>) {
                Dictionary<string, object> dic = (Dictionary<string, object>)value;
                if (typeof(IDictionary).IsAssignableFrom(type)) {
                    IDictionary target = (IDictionary)Activator.CreateInstance(type);
                    foreach (KeyValuePair<string, object> entry in dic) {
                        target[entry.Key] = entry.Value;
                    }
                    return target;
                }
                return ToObject(dic, type);
            }
            if (type.IsEnum) {
                return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sets the public fields and writable properties named by the object's keys; other keys
        /// are skipped.
        /// </summary>
        private object ToObject(Dictionary<string, object> dic, Type type) {
            object obj = Activator.CreateInstance(type);
            foreach (KeyValuePair<string, object> entry in dic) {
                // In this stub members are matched only by their C# name, and [JsonName] and
                // [JsonIgnore] are not looked at, unlike JsonFx, which reads a member under its
                // JsonName and skips ignored ones.
                FieldInfo field = type.GetField(entry.Key, BindingFlags.Public | BindingFlags.Instance);
                if (field != null) {
                    field.SetValue(obj, Coerce(entry.Value, field.FieldType));
                    continue;
                }
                PropertyInfo property = type.GetProperty(entry.Key, BindingFlags.Public | BindingFlags.Instance);
                if (property != null && property.CanWrite) {
                    property.SetValue(obj, Coerce(entry.Value, property.PropertyType), null);
                }
            }
            return obj;
        }
    }
}
