using System;

namespace CYSAVEX.Model.ApiResponseParam
{
    /// <summary>
    /// Mirrors the return section of CreateEnterpriseParam, plus EnName and CustName; keep the two
    /// in step.
    /// </summary>
    [Serializable]
    public class CreateEnRetParam
    {
        /// <summary>
        /// 返回类型 0(静默),1(当前页刷新),2(跳转页提示),3（跳转页静默）
        /// </summary>
        public int RetType { get; set; }
        /// <summary>
        /// 企业Id
        /// </summary>
        public string EnId { get; set; }

        /// <summary>
        /// 企业名称
        /// </summary>
        public string EnName { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustId { get; set; }

        /// <summary>
        /// 客户编号
        /// </summary>
        public string CustCode { get; set; }

        /// <summary>
        /// 客户名称
        /// </summary>
        public string CustName { get; set; }

    }
}
