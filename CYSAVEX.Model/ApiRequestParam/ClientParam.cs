/*
 * Request payload that carries a client id, which defaults to an empty string rather than null.
 */
using CYSAVEX.Common.Api;

namespace CYSAVEX.Model.ApiRequestParam
{
    public class ClientParam : SignParam
    {
        /// <summary>
        /// 客户端Id
        /// </summary>
        public string ClientId { get; set; } = string.Empty;
    }
}
