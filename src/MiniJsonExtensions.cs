using System.Collections;

/// <summary>
/// MiniJSON-style helpers for saved records: a Hashtable to JSON text and back.
/// </summary>
public static class MiniJsonExtensions {
    /// <summary>
    /// Returns null when the text is not a JSON object.
    /// </summary>
    public static Hashtable hashtableFromJson(this string json) {
        return JsonConvertor<Hashtable>.Json2Object(json);
    }

    public static string toJson(this Hashtable obj) {
        return JsonConvertor<Hashtable>.Object2Json(obj);
    }
}
