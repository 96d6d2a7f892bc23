/*
 * Asks the service whether a user's request may be admitted, using one POST.
 */
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.MelvoTor.Model.GY;

namespace CYSAVEX.MelvoTor.HttpRequest
{
    /// <summary>
    /// 服务请求HTTP请求
    /// </summary>
    public sealed class ServiceApi
    {
        /// <summary>
        /// 用户请求验证
        /// </summary>
        /// <param name="userid"></param>
        public static ApiResult<bool> AuthRequestLegal(string userid)
        {
            // The user id is wrapped in a RequestParam, which is both posted with AllowInto and
            // written to the debug log.
            var param = new RequestParam(userid);
            var rst = SendApi.HttpPostRequestFunc<bool>("ClientUser", "AllowInto", param);
            LogHelper.WriteParmLog<RequestParam>(param, "验证用户侧请求是否允许接入接口", LogHelper.LogType.DebugInfo);
            return rst;
        }
    }
}
