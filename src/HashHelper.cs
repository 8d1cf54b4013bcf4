/*
 * Reads one entry from a Hashtable, returning an empty string when the table is null and the
 * string "0" when the key is absent.
 */
using UnityEngine;
using System.Collections;

public class HashHelper
{
    /// <summary>
    /// 从哈希表中记取一些杂项信息
    /// </summary>
    /// <param name="theTable"></param>
    /// <param name="thePropertyName"></param>
    /// <returns></returns>
    public static object GetHashtableObject(Hashtable theTable, string thePropertyName)
    {
        if (theTable == null)
        {
            return string.Empty;
        }

        if (theTable.ContainsKey(thePropertyName))
        {
            return theTable[thePropertyName];
        }

        // An absent key looks the same as a stored "0".
        return "0";
    }
}
