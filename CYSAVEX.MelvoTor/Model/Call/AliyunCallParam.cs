using CYSAVEX.Common.Api;

namespace CYSAVEX.MelvoTor.Model.Call
{
    /// <summary>
    /// 阿里云呼叫参数（背靠背回拨）
    /// </summary>
    public class AliyunCallParam : SignParam
    {
        /// <summary>
        /// 主叫电话
        /// </summary>
        public string Caller { get; set; } = string.Empty;
        /// <summary>
        /// 被叫电话
        /// </summary>
        public string Callee { get; set; } = string.Empty;
    }
}
