using UnityEngine;
using System.Collections;

/// <summary>
/// Reshapes an object by round-tripping it through JSON text, so only what the writer emits is
/// carried over.
/// </summary>
public class ObjectConvertor<T>
{
    public static Hashtable Object2Hashtable(T obj)
    {
        if (obj == null)
            return null;
        Hashtable hash;
        string str  = JsonConvertor<T>.Object2Json(obj);
        // A null input returns null. A failed parse also returns null, through Json2Object's
        // default.
        hash = JsonConvertor<Hashtable>.Json2Object(str);
        return hash;
    }

    public static string[] Object2ListString(T obj)
    {
        if (obj == null)
            return null;
        string[] jsonObj;
        string str = JsonConvertor<T>.Object2Json(obj);
        jsonObj = JsonConvertor<string[]>.Json2Object(str);
        return jsonObj;
    }

    public static int[] Object2ListInt(T obj)
    {
        if (obj == null)
            return null;
        int[] jsonObj;
        string str = JsonConvertor<T>.Object2Json(obj);
        jsonObj = JsonConvertor<int[]>.Json2Object(str);
        return jsonObj;
    }


    public static object[] Object2ListObject(T obj)
    {
        if (obj == null)
            return null;
        object[] jsonObj;
        string str = JsonConvertor<T>.Object2Json(obj);
        jsonObj = JsonConvertor<object[]>.Json2Object(str);
        return jsonObj;
    }
}
