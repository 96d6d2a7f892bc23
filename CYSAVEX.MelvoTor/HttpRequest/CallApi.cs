/*
 * Starts a back-to-back call by posting an AliyunCallParam through SendApi and returning its
 * ApiResult unchanged.
 */
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.MelvoTor.Model.Call;

namespace CYSAVEX.MelvoTor.HttpRequest
{
    /// <summary>
    /// 呼叫接口请求类
    /// </summary>
    public sealed class CallApi
    {
        /// <summary>
        /// 调用阿里云呼叫接口-Api
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static ApiResult<object> StartBack2BackCallApi(AliyunCallParam param)
        {
            var Ret = SendApi.HttpPostRequestFunc<object>("Message", "CallNumber", param);

            // The info log is written after the request returns, whatever its outcome, and records
            // neither number.
            LogHelper.WriteParmLog($"调用阿里云语音呼叫接口拨打电话", "调用阿里云语音呼叫接口", LogHelper.LogType.Info);
            return Ret;
        }
    }
}
