using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES-256 (CBC, PKCS7) over text: the table files and the saved equipment list. The output is
/// base64 of a fresh random IV followed by the cipher text.
/// </summary>
public static class AES {
    private const string Key = "SlashRpgTableAndSaveAesKey2016!!";

    public static string AESEncrypt(string text) {
        using (Aes aes = Aes.Create()) {
            aes.Key = Encoding.UTF8.GetBytes(Key);
            aes.GenerateIV();
            byte[] plain = Encoding.UTF8.GetBytes(text);
            byte[] cipher = aes.EncryptCbc(plain, aes.IV);
            byte[] all = new byte[aes.IV.Length + cipher.Length];
            aes.IV.CopyTo(all, 0);
            cipher.CopyTo(all, aes.IV.Length);
            return Convert.ToBase64String(all);
        }
    }

    /// <summary>
    /// Throws on text that is not base64 or was not encrypted with this key.
    /// </summary>
    public static string AESDecrypt(string text) {
        byte[] all = Convert.FromBase64String(text);
        using (Aes aes = Aes.Create()) {
            aes.Key = Encoding.UTF8.GetBytes(Key);
            int ivLength = aes.BlockSize / 8;
            byte[] iv = new byte[ivLength];
            Array.Copy(all, iv, ivLength);
            byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(all, ivLength, all.Length - ivLength), iv);
            return Encoding.UTF8.GetString(plain);
        }
    }
}
