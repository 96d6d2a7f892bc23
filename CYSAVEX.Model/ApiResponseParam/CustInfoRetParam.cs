using System;

namespace CYSAVEX.Model.ApiResponseParam
{
    /// <summary>
    /// Customer summary joined with enterprise name and code. ServiceCount is 0 when never set;
    /// ServiceMark is one string, not a list.
    /// </summary>
    [Serializable]
    public class CustInfoRetParam
    {
        public string Id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 手机号码
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// 企业名称
        /// </summary>
        public string EnName { get; set; }

        /// <summary>
        /// 企业编号
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 服务次数
        /// </summary>
        public int ServiceCount { get; set; }

        /// <summary>
        /// 客户的服务标签
        /// </summary>
        public string ServiceMark { get; set; }

    }
}
