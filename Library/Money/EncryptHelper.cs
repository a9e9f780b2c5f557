using System;
using System.Security.Cryptography;
using System.Text;

namespace EvreTix.Common
{
    public static class EncryptHelper
    {
        /// <summary>AES-CBC (PKCS7, the key as IV) of the UTF-8 text, as Base64.</summary>
        public static string AESEncrypt(string text, byte[] key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.IV = key;
                byte[] data = Encoding.UTF8.GetBytes(text);
                using (ICryptoTransform enc = aes.CreateEncryptor())
                {
                    return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
                }
            }
        }
    }
}
