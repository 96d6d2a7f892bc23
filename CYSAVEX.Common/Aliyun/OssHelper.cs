using System.IO;
using Aliyun.OSS;

namespace CYSAVEX.Common.Aliyun
{
    /// <summary>
    /// 文件存储
    /// </summary>
    public static class OssHelper
    {
        /// <summary>
        /// 用临时授权把本地文件上传为存储对象；失败时抛出异常
        /// </summary>
        public static void PutObject(string endPoint, string bucketName, string accessKeyId, string accessKeySecret, string securityToken, string objectName, string localPath)
        {
            using (var stream = File.OpenRead(localPath))
                new OssClient(endPoint, accessKeyId, accessKeySecret, securityToken).PutObject(bucketName, objectName, stream);
        }
    }
}
