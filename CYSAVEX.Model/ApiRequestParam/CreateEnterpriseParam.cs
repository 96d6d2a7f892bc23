using System;
using CYSAVEX.Common.Api;

namespace CYSAVEX.Model.ApiRequestParam
{
    /// <summary>
    /// 创建企业请求参数
    /// </summary>
    [Serializable]
    public class CreateEnterpriseParam : SignParam
    {
        /// <summary>
        /// 企业名称
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// 企业联系人
        /// </summary>
        public string LinkMan { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// 服务商编号
        /// </summary>
        public string AgentNumber { get; set; }

        /// <summary>
        /// 服务商的名称
        /// </summary>
        public string AgentName { get; set; }

        /// <summary>
        /// 创建人Id
        /// </summary>
        public string CreatorId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime Createdate { get; set; }

        #region 新返回参数

        /// <summary>
        /// 返回类型 0(静默),1(当前页刷新),2(跳转页提示),3（跳转页静默）
        /// </summary>
        public int RetType { get; set; }
        /// <summary>
        /// 企业Id
        /// </summary>
        public string EnId { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustId { get; set; }

        /// <summary>
        /// 客户编号
        /// </summary>
        public string CustCode { get; set; }

        #endregion
    }
}
