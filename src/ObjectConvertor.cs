/*
 * Reshapes a value of type T by serializing it to JSON with JsonConvertor<T> and parsing that text
 * back as a Hashtable or as a string, int or object array. A null input returns null, and text
 * that does not parse as the target gives null through Json2Object.
 */
using UnityEngine;
using System.Collections;

public class ObjectConvertor<T>
{
    public static Hashtable Object2Hashtable(T obj)
    {
        if (obj == null)
            return null;
        string str  = JsonConvertor<T>.Object2Json(obj);
        return JsonConvertor<Hashtable>.Json2Object(str);
    }

    public static string[] Object2ListString(T obj)
    {
        if (obj == null)
            return null;
        string str = JsonConvertor<T>.Object2Json(obj);
        // This gives a result only when T serializes to a JSON array whose elements fit string.
        return JsonConvertor<string[]>.Json2Object(str);
    }

    public static int[] Object2ListInt(T obj)
    {
        if (obj == null)
            return null;
        string str = JsonConvertor<T>.Object2Json(obj);
        return JsonConvertor<int[]>.Json2Object(str);
    }


    public static object[] Object2ListObject(T obj)
    {
        if (obj == null)
            return null;
        string str = JsonConvertor<T>.Object2Json(obj);
        return JsonConvertor<object[]>.Json2Object(str);
    }
}
