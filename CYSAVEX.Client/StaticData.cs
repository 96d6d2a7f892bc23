using CYSAVEX.Model.ApiResponseParam;

namespace CYSAVEX.Client
{
    /// <summary>
    /// 程序运行期间共用的数据
    /// </summary>
    public static class StaticData
    {
        /// <summary>
        /// 登录用户
        /// </summary>
        public static LoginRetParam LoginUser { get; set; }

        /// <summary>
        /// 用户所在企业，个人用户为null
        /// </summary>
        public static EnterpriseRetParam EnInfo { get; set; }

        /// <summary>
        /// 客户端配置
        /// </summary>
        public static AppConfigParam CfgInfo { get; set; }

        /// <summary>
        /// 最近获取的短信验证码，过期后为null
        /// </summary>
        public static string VerifyCode { get; set; }
    }
}
