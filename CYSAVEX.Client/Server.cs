using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CYSAVEX.Client
{
    /// <summary>
    /// 服务端网页地址，取自程序配置文件的AgentHostUrl
    /// </summary>
    public static class Server
    {
        public static string AgentHostUrl
        {
            get { return (ConfigurationManager.AppSettings["AgentHostUrl"] ?? string.Empty).TrimEnd('/'); }
        }
    }

    /// <summary>
    /// 传给服务端网页的参数加密（DES，Base64），服务端用同一密钥解密
    /// </summary>
    public static class DESEncryptServer
    {
        private const string Key = "CYSAVEX!";

        public static string ParametEncryptMore(string text)
        {
            using (var des = DES.Create())
            {
                des.Key = des.IV = Encoding.ASCII.GetBytes(Key);
                byte[] data = Encoding.UTF8.GetBytes(text);
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                        cs.Write(data, 0, data.Length);
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }
    }
}
