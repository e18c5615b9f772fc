using System;
using System.Security.Cryptography;
using System.Text;
using NETCore.Encrypt.Extensions.Internal;

namespace NETCore.Encrypt
{
    public class EncryptProvider
    {
        /// <summary>
        /// Upper-case hex of the UTF-8 text's MD5. L16 keeps the middle 16 characters (8 to 23) of
        /// the 32.
        /// </summary>
        public static string Md5(string srcString, MD5Length length = MD5Length.L32)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(srcString));
            string hex = hash.ToHexString();
            return length == MD5Length.L16 ? hex.Substring(8, 16) : hex;
        }

        /// <summary>
        /// AES-CBC with PKCS7 padding; key and vector are UTF-8 text of 32 and 16 bytes. The result
        /// is Base64.
        /// </summary>
        public static string AESEncrypt(string data, string key, string vector)
        {
            using (Aes aes = CreateAes(key, vector))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(data);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        /// <summary>
        /// Throws on text that is not Base64 or does not decrypt with this key.
        /// </summary>
        public static string AESDecrypt(string data, string key, string vector)
        {
            using (Aes aes = CreateAes(key, vector))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] cipher = Convert.FromBase64String(data);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        private static Aes CreateAes(string key, string vector)
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = Encoding.UTF8.GetBytes(vector);
            return aes;
        }
    }
}
