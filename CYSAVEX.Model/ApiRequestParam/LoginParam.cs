using CYSAVEX.Common;
using CYSAVEX.Common.Api;

namespace CYSAVEX.Model.ApiRequestParam
{
    /// <summary>
    /// 服务登录接口
    /// </summary>
    public class LoginParam : SignParam
    {
        /// <summary>
        /// 默认使用微信登录
        /// </summary>
        public bool WxBind { get; set; }

		/// <summary>
		/// 微信微信使用用户头像和昵称
		/// </summary>
		public string WxCode { get; set; } = string.Empty;

        /// <summary>
        /// 微信小程序OpenId
        /// </summary>
        public string OpenId { get; set; } = string.Empty;

		/// <summary>
		/// 微信小程序UnionId
		/// </summary>
		public string UnionId { get; set; } = string.Empty;
		/// <summary>
		/// 是否同意隐私政策与协议
		/// </summary>
		public bool IsAgreement { get; set; }=false;

		/// <summary>
		/// Read through CommonTools on every access, with empty string as the fallback; there is no
		/// setter, so it cannot be assigned on the object.
		/// </summary>
		public string InitServiceId { get { return CommonTools.ReadSysSetIniString("InitServiceId", string.Empty); } }
	}
}
