using CYSAVEX.Common.Api;

namespace CYSAVEX.Model.ApiRequestParam
{
    /// <summary>
    /// Every field starts empty, so unset fields go out as empty strings rather than null; the
    /// client fields may stay empty.
    /// </summary>
    public class UpdateClientParam : SignParam
    {
        /// <summary>
        /// //客户id（前端可不传）
        /// </summary>
        public string ClientUserId { get; set; } = string.Empty;

        /// <summary>
        /// //客户名称（前端可不传）
        /// </summary>
        public string ClientUserName { get; set; } = string.Empty;

        /// <summary>
        /// //客户电话（前端可不传）
        /// </summary>
        public string ClientUserPhone { get; set; } = string.Empty;

        /// <summary>
        /// //企业id
        /// </summary>
        public string EnID { get; set; } = string.Empty;

        /// <summary>
        /// //企业名称
        /// </summary>
        public string EnName { get; set; } = string.Empty;

        /// <summary>
        /// //企业编号
        /// </summary>
        public string EnCode { get; set; } = string.Empty;

        /// <summary>
        /// //服务商编号
        /// </summary>
        public string AgentNumber { get; set; } = string.Empty;

        /// <summary>
        /// //加密狗编号
        /// </summary>
        public string DogNumber { get; set; } = string.Empty;
    }
}
