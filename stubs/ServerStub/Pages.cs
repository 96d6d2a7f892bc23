// Part of the server stand-in (see ServerHost.cs): the pages a browser opens (the WeChat
// sign-in page stands in for the WeChat QR sign-in service; the renew page stands in for the
// billing service: it shows the order and answers unpaid, and no balance changes through it)
// and the file storage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;

namespace CYSAVEX.ServerStub
{
    public partial class ServerHost
    {
        private readonly Dictionary<string, byte[]> objects = new Dictionary<string, byte[]>();
        private readonly HashSet<string> storageTokens = new HashSet<string>();

        private void HandlePage(HttpListenerContext context, string path)
        {
            var query = context.Request.QueryString;
            var response = context.Response;
            string method = context.Request.HttpMethod;
            if (path == "WeChat/Login")
            {
                Reply(response, 200, "text/html", "<html><head><meta charset=\"utf-8\"><title>微信登录</title></head><body>"
                    + "<form action=\"/WeChat/Authorize\" method=\"get\"><input type=\"hidden\" name=\"redirect_uri\" value=\"" + HttpUtility.HtmlAttributeEncode(query["redirect_uri"]) + "\"/>"
                    + "微信号：<input name=\"openid\" value=\"wx-demo\"/> <button type=\"submit\">确认登录</button></form></body></html>");
            }
            else if (path == "WeChat/Authorize" && !string.IsNullOrWhiteSpace(query["openid"]) && !string.IsNullOrWhiteSpace(query["redirect_uri"]))
            {
                string code = NewId();
                lock (Data) weChatCodes[code] = query["openid"];
                string redirect = query["redirect_uri"];
                // Sent on by the page, not by a 302: the client's browser raises Navigating only
                // for a navigation that a page starts.
                Reply(response, 200, "text/html", "<html><head><meta http-equiv=\"refresh\" content=\"0;url="
                    + HttpUtility.HtmlAttributeEncode(redirect + (redirect.Contains("?") ? "&" : "?") + "code=" + code) + "\"></head></html>");
            }
            else if (path == "Customer/CysavexRenew")
            {
                JObject order;
                try { order = JObject.Parse(Decrypt(query["param"])); }
                catch { order = null; }
                if (order == null)
                    Reply(response, 400, "text/html", "<html><body>订单参数错误</body></html>");
                else
                    Reply(response, 200, "text/html", "<html><head><meta charset=\"utf-8\"><title>续费</title></head><body><h3>续费订单</h3>"
                        + "<p>客户：" + HttpUtility.HtmlEncode((string)order["ForeignId"]) + "</p><p>到期日期：" + HttpUtility.HtmlEncode((string)order["Expirationdate"])
                        + "</p><p>用户数：" + HttpUtility.HtmlEncode((string)order["Usercount"]) + "</p><p>支付状态：未支付</p></body></html>");
            }
            else if (path.StartsWith("oss/") && method == "PUT")
            {
                bool allowed;
                lock (Data) allowed = storageTokens.Contains(context.Request.Headers["x-oss-security-token"] ?? "");
                if (!allowed)
                {
                    Reply(response, 403, "text/plain", "AccessDenied");
                    return;
                }
                var data = new MemoryStream();
                context.Request.InputStream.CopyTo(data);
                lock (Data) objects[Uri.UnescapeDataString(path.Substring(4))] = data.ToArray();
                Reply(response, 200, "text/plain", "");
            }
            else if (path.StartsWith("oss/") && method == "GET")
            {
                byte[] data;
                lock (Data) objects.TryGetValue(Uri.UnescapeDataString(path.Substring(4)), out data);
                if (data == null)
                    Reply(response, 404, "text/plain", "NoSuchKey");
                else
                    Reply(response, 200, "application/octet-stream", data);
            }
            else
                Reply(response, 404, "text/plain", "not found: " + path);
        }

        /// <summary>
        /// The renew page's parameter, encrypted by the client's DESEncryptServer with the key
        /// that both ends share.
        /// </summary>
        private static string Decrypt(string text)
        {
            using (var des = DES.Create())
            {
                des.Key = des.IV = Encoding.ASCII.GetBytes("CYSAVEX!");
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
