/*
 * Fetches initialization data for the controlled side of remote desktop with one POST of RdpParam
 * under Message.
 */
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.MelvoTor.Model.Rdp;

namespace CYSAVEX.MelvoTor.HttpRequest
{
    /// <summary>
    /// 远程桌面HTTP请求
    /// </summary>
    public sealed class RdpApi
    {
        /// <summary>
        /// 获取被控端初始化验证数据
        /// </summary>
        public static ApiResult<InitRetParam> GetClientInitInfo()
        {
            // The log is written after the request, so a call that throws leaves no entry.
            var rst = SendApi.HttpPostRequestFunc<InitRetParam>("Message", "RdpParam");
            LogHelper.WriteParmLog("获取被控端初始化验证数据", "获取被控端初始化验证数据", LogHelper.LogType.DebugInfo);
            return rst;
        }
    }
}
