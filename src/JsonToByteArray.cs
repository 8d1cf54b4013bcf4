using UnityEngine;
using System.Text;

public class JsonToByteArray
{
    /// <summary>
    /// ASCII encoding turns each non-ASCII character into a single '?' byte.
    /// </summary>
    static ASCIIEncoding m_dataEncoding = new ASCIIEncoding();

    /// <summary>
    /// Convert the byte array to a text string using ASCII encoding
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    public static string ByteArrayToString(byte[] buffer)
    {
        return m_dataEncoding.GetString(buffer);   //这从二进制转编码还原后字符串
    }

    /// <summary>
    /// 将字符串转为字节数组
    /// </summary>
    /// <param name="jsonObj"></param>
    /// <returns></returns>
    public static byte[] StringToByteArray(string jsonObj)
    {
        return m_dataEncoding.GetBytes(jsonObj);  //这种将字符串转成二进制的方式默认'?'表示.因为ASCII 只占一个字节.
    }

    /// <summary>获得数据包从JsonPackage转化为String之后的长度
    /// 
    /// </summary>
    /// <param name="pkg"></param>
    /// <returns></returns>
    public static ushort GetPackageDataLength(JsonPackage pkg)
    {
        ushort extlength = 0;
        string jsonpkg = JsonConvertor<JsonPackage>.Object2Json(pkg);
        ushort len = (ushort)m_dataEncoding.GetByteCount(jsonpkg);
        byte[] data = m_dataEncoding.GetBytes(jsonpkg);
        for (int i = 0; i < data.Length; i++)
        {
            // Each '?' byte counts as two, so extlength is never below the plain byte count.
            if (data[i] == '?')
            {
                extlength += 2;  //如果ASCII码中有"?"存在则会被转化成??为两个字符 长度再加1
            }
            else
            {
                extlength += 1;
            }
        }
        len = len < extlength ? extlength : len;
        // Adds the length's digit count minus one. For example, 120 bytes with no '?' gives 120 +
        // 3 - 1 = 122. Totals past 65535 wrap in the ushort casts.
        return (ushort)(len + len.ToString().Length - 1); //本身占用如超过2位则需要减去一位;
    }

}
