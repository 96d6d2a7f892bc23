using CYSAVEX.Common.Api;

namespace CYSAVEX.Model.ApiRequestParam
{
    /// <summary>
    /// With both defaults, a new instance sends BucketPub true and DownloadRole false.
    /// </summary>
    public class BucketParam : SignParam
    {
        /// <summary>
        /// 生成公有桶
        /// </summary>
        public bool BucketPub { get; set; } = true;

        /// <summary>
        /// 下载角色 /1/所有人 /2/仅accessKeyID相同的用户组
        /// </summary>
        public bool DownloadRole { get; set; } = false;
    }
}
