using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CYSAVEX.Common
{
    /// <summary>
    /// 消息内容加解密（AES，Base64文本），收发两端都使用本类
    /// </summary>
    public static class DEncrypt
    {
        private const string DefaultKey = "CYSAVEX.Message";

        public static string Encrypt(string text)
        {
            using (var aes = CreateAes())
            {
                aes.GenerateIV();
                byte[] data = Encoding.UTF8.GetBytes(text);
                using (var ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                        cs.Write(data, 0, data.Length);
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        public static string Decrypt(string text)
        {
            byte[] data = Convert.FromBase64String(text);
            using (var aes = CreateAes())
            {
                byte[] iv = new byte[16];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static Aes CreateAes()
        {
            var aes = Aes.Create();
            using (var sha = SHA256.Create())
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(DefaultKey));
            return aes;
        }
    }
}
