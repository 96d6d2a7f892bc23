/*
 * Reports which module was used to the server on a background task, without blocking the caller.
 */
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.Model;
using CYSAVEX.Model.ApiRequestParam;
using CYSAVEX.Model.ApiResponseParam;
using CYSAVEX.Model.Enum;
using System.Threading.Tasks;

namespace CYSAVEX.BLL
{
    public class LoggerBiz
    {

        /// <summary>
        /// 记录软件全局操作日志
        /// </summary>
        /// <param name="moduleName">调用模块</param>
        public static void WriteLoggerApi(string moduleName)
        {
            // The task is neither returned nor awaited, so the result string and any exception are
            // dropped.
            Task.Factory.StartNew(() =>
                {
                    SendApi.HttpPostRequestFunc<string>("Other", "WriteLoggerApi", new RequestParam(moduleName));
                    LogHelper.WriteParmLog("记录模块全局操作日志", "记录模块全局操作日志", LogHelper.LogType.Access);
                }
            );
        }
    }
}
