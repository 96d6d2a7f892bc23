// Stand-in for the object-storage client library (Aliyun.OSS), which no package registry serves:
// PutObject puts the object to <endpoint>/<bucket>/<key> with the temporary security token, as
// the server stand-in's storage expects. Compiled into CYSAVEX.Common.
using System.IO;
using System.Net;

namespace Aliyun.OSS
{
    public class OssClient
    {
        private readonly string endpoint;
        private readonly string securityToken;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret, string securityToken)
        {
            this.endpoint = endpoint.TrimEnd('/');
            this.securityToken = securityToken;
        }

        public void PutObject(string bucketName, string key, Stream content)
        {
            var request = (HttpWebRequest)WebRequest.Create(endpoint + "/" + bucketName + "/" + key);
            request.Method = "PUT";
            request.Headers["x-oss-security-token"] = securityToken;
            using (var body = request.GetRequestStream())
                content.CopyTo(body);
            request.GetResponse().Close();
        }
    }
}
