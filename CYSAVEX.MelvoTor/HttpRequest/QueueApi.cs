/*
 * Client-side and seat-side queue and transfer calls. Each is a POST through
 * SendApi.HttpPostRequestFunc, with "ClientUser" or "Seat" as the first argument and an action
 * name as the second. Every method writes a debug log entry after the request returns. The
 * synchronous methods return the ApiResult unchanged, while the Async variants run the same
 * request on a pool task and discard its result.
 */
using System.Collections.Generic;
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.MelvoTor.Model.GY;

namespace CYSAVEX.MelvoTor.HttpRequest
{
    /// <summary>
    /// 用户侧请求队列HTTP请求
    /// </summary>
    public sealed class QueueApi
    {
        /// <summary>
        /// 客户端查询排队长度
        /// </summary>
        public static ApiResult<int> CustomerQueryQueueNumber()
        {
            // The log is written only after the request returns, so if HttpPostRequestFunc throws,
            // the exception reaches the caller and no debug entry is written.
            var rst = SendApi.HttpPostRequestFunc<int>("ClientUser", "QueryLength");
            LogHelper.WriteParmLog("调用禾木云获取客户端排队人数接口", "调用禾木云获取客户端排队人数接口", LogHelper.LogType.DebugInfo);
            return rst;
        }

        /// <summary>
        /// 客户端注册自动转接队列
        /// </summary>
        public static ApiResult<bool> CustomerRegisterQueueApi()
        {
            var rst = SendApi.HttpPostRequestFunc<bool>("ClientUser", "IntoQueue");
            LogHelper.WriteParmLog("调用禾木云客户端注册队列接口", "调用客户端注册队列接口", LogHelper.LogType.DebugInfo);
            return rst;
        }

        /// <summary>
        /// 客户端退出队列
        /// </summary>
        public static ApiResult<string> CustomerCancelQueuingApi()
        {
            var rst = SendApi.HttpPostRequestFunc<string>("ClientUser", "LeaveQueue");
            LogHelper.WriteParmLog("调用禾木云客户端用户取消队列接口", "调用客户端客户端用户取消队列接口", LogHelper.LogType.DebugInfo);
            return rst;
        }

        /// <summary>
        /// 客户端退出队列
        /// </summary>
        public static void AsyncCustomerCancelQueuingApi()
        {
            // Fire-and-forget form of CustomerCancelQueuingApi. The task is neither awaited nor
            // stored, so the caller gets no result and any exception stays inside the task.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var rst = SendApi.HttpPostRequestFunc<string>("ClientUser", "LeaveQueue");
                LogHelper.WriteParmLog("调用禾木云客户端用户取消队列接口", "调用客户端客户端用户取消队列接口", LogHelper.LogType.DebugInfo);
            });
        }

        /// <summary>
        /// ACD模式坐席请求下一个IM会话
        /// </summary>
        public static ApiResult<ReceptionInfoRet> ServiceReceptionApi()
        {
            // Posts ServiceNext under Seat, and the ApiResult comes back typed with
            // ReceptionInfoRet.
            var rst = SendApi.HttpPostRequestFunc<ReceptionInfoRet>("Seat", "ServiceNext");
            LogHelper.WriteParmLog("调用禾木云坐席端接待客户接口", "调用坐席端接待客户接口", LogHelper.LogType.DebugInfo);
            return rst;
        }

        /// <summary>
        /// 坐席端退出登录
        /// </summary>
        public static ApiResult<string> ServiceLogoutApi()
        {
            var rst = SendApi.HttpPostRequestFunc<string>("Seat", "SeatLogout");
            LogHelper.WriteParmLog("调用禾木云坐席端退出登录接口", "调用坐席端退出登录接口", LogHelper.LogType.DebugInfo);
            return rst;
        }

        /// <summary>
        /// 坐席端退出登录
        /// </summary>
        public static void AsyncServiceLogoutApi()
        {
            // Sends the same SeatLogout request as ServiceLogoutApi but does not wait, and its
            // result is dropped.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var rst = SendApi.HttpPostRequestFunc<string>("Seat", "SeatLogout");
                LogHelper.WriteParmLog("调用禾木云坐席端退出登录接口", "调用坐席端退出登录接口", LogHelper.LogType.DebugInfo);
            });
        }

        /// <summary>
        /// 坐席端查询排队长度
        /// </summary>
        public static ApiResult<int> ServiceQueryQueueNumber()
        {
            // Uses the same QueryLength action as CustomerQueryQueueNumber, but under Seat instead
            // of ClientUser.
            var rst = SendApi.HttpPostRequestFunc<int>("Seat", "QueryLength");
            LogHelper.WriteParmLog("调用禾木云获取坐席端排队人数接口", "调用禾木云获取坐席端排队人数接口", LogHelper.LogType.DebugInfo);
            return rst;
        }

        /// <summary>
        /// 获取转接信息
        /// </summary>
        public static ApiResult<List<TransferInfoRet>> GetTransferInfo()
        {
            var rst = SendApi.HttpPostRequestFunc<List<TransferInfoRet>>("Seat", "TransferInfoList");
            LogHelper.WriteParmLog("调用禾木云获取转接信息集合接口", "调用禾木云获取转接信息集合接口", LogHelper.LogType.DebugInfo);
            return rst;
        }

        /// <summary>
        /// 请求转接到指定坐席
        /// </summary>
        public static ApiResult<bool> TransToAgent(TransferAgentReq Param)
        {
            // Unlike the calls above, this one sends Param as a third argument. The debug log
            // records Param itself rather than a fixed message.
            var rst = SendApi.HttpPostRequestFunc<bool>("Seat", "TransferSeat", Param);
            LogHelper.WriteParmLog(Param, "调用禾木云转接服务到指定坐席接口", LogHelper.LogType.DebugInfo);
            return rst;
        }

        /// <summary>
        /// 请求转接到总公司
        /// </summary>
        public static ApiResult<bool> TransToQueue(RequestParam Param)
        {
            // Despite the method name, the action posted is TransferHeadOffice, and it takes a
            // RequestParam rather than a TransferAgentReq.
            var rst = SendApi.HttpPostRequestFunc<bool>("Seat", "TransferHeadOffice", Param);
            LogHelper.WriteParmLog(Param, "调用禾木云转接服务到总公司接口", LogHelper.LogType.DebugInfo);
            return rst;
        }
    }
}
