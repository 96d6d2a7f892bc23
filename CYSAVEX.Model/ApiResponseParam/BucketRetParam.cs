/*
 * Serializable response shape for a storage bucket: its endpoint and name, plus an access key id,
 * a key secret and a security token.
 */
using System;

namespace CYSAVEX.Model.ApiResponseParam
{
    [Serializable]
    public class BucketRetParam
    {
        public string Id { get; set; }

        public string EndPoint { get; set; }

        public string BucketName { get; set; }

        public string AccessKeyID { get; set; }

        public string AccessKeySecret { get; set; }

        public string SecurityToken
        {
            get;
            set;
        }

    }
}
