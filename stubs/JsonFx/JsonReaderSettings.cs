// Plain stand-in for JsonFx 1.x (JsonFx.Json): the reader settings the game sets.
namespace JsonFx.Json {
    public class JsonReaderSettings {
        /// <summary>
        /// When true, a JSON null read into a value type gives that type's default instead of
        /// failing.
        /// </summary>
        public bool AllowNullValueTypes;
    }
}
