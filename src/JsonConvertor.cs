/*
 * Converts between values of type T and JSON text with the JsonFx writer and reader. Json2Object
 * is the single parsing path: the list and package helpers both call it, and parse failures come
 * back as default(T) instead of exceptions.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using JsonFx.Json;

public class JsonConvertor<T>
{
    /// <summary>
    /// 将泛型类的对象数据序列化为Json格式的字符串形式
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static string Object2Json(T obj)
    {
        // A null object yields an empty string rather than the JSON text null.
        if (obj == null)
            return string.Empty;
        StringBuilder sb = new StringBuilder();
        JsonWriter jw = new JsonWriter(sb);
        jw.Write(obj);
        return sb.ToString();
    }

    public static List<T> Json2ObjectGroup(string json)
    {
        // Parses without a target type, and the list is filled only when the parsed value is
        // itself a T[]; otherwise, including on failure, it stays empty.
        object obj = JsonConvertor<object>.Json2Object(json);
        List<T> targetList = new List<T>();
        T[] tarray = obj as T[];
        if(tarray != null)
        {
            for(int i =0;i <tarray.Length;++i)
            {
                targetList.Add(tarray[i]);
            }
        }
        return targetList;
    }

    /// <summary>
    /// 将Json字符创解析为泛型对象类型
    /// </summary>
    /// <param name="objString"></param>
    /// <returns></returns>
    public static T Json2Object(string json)
    {
        T returndata = default(T);

        try
        {
            StringReader strReader = new StringReader(json);
            JsonReaderSettings settings = new JsonReaderSettings();
            settings.AllowNullValueTypes = true;
            JsonDataReader jsReader = new JsonDataReader(settings); 

            returndata = (T)jsReader.Deserialize(strReader, typeof(T));
        }
        catch (System.Exception ex)
        {
            // A parse or cast failure is logged together with the input, and default(T) is
            // returned.
            Debug.Log("解析异常" + ex.Message + "数据:" + json);
        }

        return returndata;

    }


    public static T GetDataFromPackageBuffer(string json)
    {
        T returndata = default(T);

        try
        {
            JsonPackage package = JsonConvertor<JsonPackage>.Json2Object(json);
            // The JSON is parsed twice: first as a JsonPackage, then its Data string is parsed as
            // T; any failure leaves default(T).
            returndata = JsonConvertor<T>.Json2Object(package.Data);
        }
        catch
        {

        }

        return returndata;
    }
}
