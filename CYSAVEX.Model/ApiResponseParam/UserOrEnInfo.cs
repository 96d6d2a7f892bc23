using System;
using CYSAVEX.Model.ApiResponseParam;

namespace CYSAVEX.Model.ApiResponseParam
{
    /// <summary>
    /// 用户信息
    /// </summary>
    [Serializable]
    public class UserOrEnInfo
    {
        /// <summary>
        /// 用户信息
        /// </summary>
        public LoginRetParam UserInfo { get; set; }

        /// <summary>
        /// 企业信息
        /// </summary>
        public EnterpriseRetParam EnInfo { get; set; }
    }
}
