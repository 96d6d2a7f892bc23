/*
 * Agent-side client that combines a message service, a remote-assistance component and a queue
 * HTTP API behind IAgentSDK. CreateSDK stores the creation parameters and hooks the message
 * service's notification and quit callbacks to NotificationFunc and QuitFunc. CreateServiceRequest
 * then registers the static agent id, which every later outgoing message uses as its sender.
 * Outgoing actions build a MsgStandardModel with a notify type, sender and receiver and pass it to
 * MsgSdkHelper.SendMsg; queue actions call QueueApi and report results through the events on the
 * stored parameter object. Incoming notifications are dispatched by type to those same events, and
 * Dispose tears down the remote component, optionally logs out and quits the message service.
 */
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.MelvoTor.Helper;
using CYSAVEX.MelvoTor.HttpRequest;
using CYSAVEX.MelvoTor.Model;
using CYSAVEX.MelvoTor.Model.GY;
using CYSAVEX.MelvoTor.Model.Msg;
using CYSAVEX.MelvoTor.Model.Rdp;
using CYSAVEX.MelvoTor.WinFormPlugForNet;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;

namespace CYSAVEX.MelvoTor
{
    /// <summary>
    /// 云坐席端SDK
    /// </summary>
    public sealed class GyAgentSDK : IAgentSDK
    {
        #region 字段
        /// <summary>
        /// 坐席端SDK实例
        /// </summary>
        private static GyAgentSDK _gyAgentSDK = null;

        /// <summary>
        /// 坐席端SDK创建参数
        /// </summary>
        private GyAgentCreateParam _agentParm = null;

        /// <summary>
        /// 坐席端SDK持有者id
        /// </summary>
        private static string _gyAgentId = null;
        #endregion

        #region 构造方法
        /// <summary>
        /// 私有化构造函数
        /// </summary>
        private GyAgentSDK() { }

        /// <summary>
        /// 创建坐席SDK实例
        /// </summary>
        /// <returns></returns>
        public static GyAgentSDK CreateAgentSDK()
        {
            // Lazily builds the single shared instance on the first call; later calls return the
            // same object, so the creation parameters stored by CreateSDK are shared by every
            // caller.
            if (_gyAgentSDK == null)
                _gyAgentSDK = new GyAgentSDK();

            return _gyAgentSDK;
        }
        #endregion

        #region 创建SDK
        /// <summary>
        /// 创建SDK
        /// </summary>
        /// <param name="param">SDK参数</param>
        /// <param name="msg">返回参数创建成功或失败消息</param>
        /// <returns>创建成功返回true，反之返回false</returns>
        public bool CreateSDK(AgentCreateBaseParam param, out string msg)
        {
            // msg stays empty on success and carries the exception's Message text on failure.
            msg = string.Empty;
            try
            {
                // The explicit cast throws InvalidCastException when param is another
                // AgentCreateBaseParam subtype, and the catch below turns that into a false
                // return. Every event raised later goes through this field, so CreateSDK must run
                // before any method that reports back.
                _agentParm = (GyAgentCreateParam)param;

                #region 初始化消息服务
                //消息初始化参数
                Mibenia_MsgParam msgParam = new Mibenia_MsgParam();
                //设置消息服务端地址
                msgParam.MsgHost = _agentParm.SdkIp;
                msgParam.MsgPort = _agentParm.SdkPort;
                // The notification and quit callbacks are assigned on the parameter object handed
                // to InitMsgService, so the message service can call back into NotificationFunc
                // and QuitFunc.
                msgParam.ES_MSG_NOTIFICATION = NotificationFunc;
                msgParam.ES_MSG_QUIT = QuitFunc;
                //初始化网络服务
                MsgSdkHelper.InitMsgService(msgParam);
                #endregion

                #region 初始化远程协助组件
                //初始化
                RdSdkHelper.RdpSupportCCInitialize();
                #endregion

               
                // Reached only when both initializations returned without throwing; an exception
                // during the message setup skips the remote-assistance setup entirely.
                return true;
            }
            catch (Exception ex)
            {
                // The full exception text goes to the log, while the caller only gets the short
                // Message through msg.
                LogHelper.WriteParmLog(ex.ToString(),"智能客服坐席端初始化异常");

                msg = ex.Message;
                return false;
            }
        }
        #endregion

        #region 服务事件接口实现
        /// <summary>  
        /// 生成服务请求  
        /// </summary>  
        /// <param name="data">需要生成服务请求的数据</param>  
        public void CreateServiceRequest(params object[] data)
        {
            //设置当前坐席sdk的持有者id
            object clientId = data[0];
            // data[0] must exist: an empty array throws IndexOutOfRangeException here, and nothing
            // catches it. A null first element is replaced by a new GUID in "N" form (32 hex
            // digits, no hyphens), so registration always gets some id.
            if (clientId == null)
            {
                clientId = Guid.NewGuid().ToString("N");
            }
            // _gyAgentId is static and becomes the Sender of every message built afterwards;
            // messages built before this runs carry a null sender. A second call overwrites the id
            // for all later messages.
            _gyAgentId = Convert.ToString(clientId);

            //注册消息服务客户端
            bool msgResult = MsgSdkHelper.Register(_gyAgentId);
            // The id is stored before registration, so it stays set even when Register fails and
            // this exception reaches the caller.
            if (!msgResult)
                throw new Exception("消息服务注册失败，请检查网络后重试");
        }

        /// <summary>  
        /// 取消服务请求  
        /// </summary>  
        public void DropServiceRequest()
        {
            //注销消息服务客户端
            MsgSdkHelper.AsyncQuit();

            //发送断开会话通知
            QuitFunc(_gyAgentId, new EventArgs());
        }

        /// <summary>  
        /// 服务接待请求（取当前坐席排队的用户发送会话请求）
        /// </summary>  
        [Obsolete("新版已经取消服务接待请求接口，前端逻辑自动取用户的会话请求")]
        public void ServiceReception()
        {
            // The queue call and all notifications run in a separate task, so the method returns
            // at once, and ServiceRequestConnected or ServiceReceptionFailed is raised from that
            // task, not from the caller.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    //调用排队服务接待接口
                    ApiResult<ReceptionInfoRet> reception = QueueApi.ServiceReceptionApi();
                    // A failed API result is turned into an exception so it follows the same
                    // log-and-ServiceReceptionFailed path as any other error.
                    if (!reception.Success)
                        throw new Exception(reception.RetMsg);
                    // An empty queue, meaning no result or no user, is a silent return: neither
                    // the success event nor the failure event is raised.
                    if (reception.Result == null || reception.Result.UserInfo == null)
                        return;

                    //绑定用户和坐席
                    string customerId = reception.Result.UserInfo.Id;
                    // One envelope serves both the reject notice and the accept notice; only
                    // NotifyType differs between the two paths.
                    MsgStandardModel msgObj = new MsgStandardModel();
                    msgObj.Sender = _gyAgentId;
                    msgObj.Receiver = customerId;

                    //通知用户会话请求成功或失败
                    if (!reception.Result.ExpenseResult)
                    {
                        // When the expense check fails, the customer is told the request is
                        // rejected, the exception below is raised, the customer is never bound and
                        // ServiceRequestConnected is not raised.
                        msgObj.NotifyType = NotifyMsgType.ChatRejectRequest;
                        MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);

                        //非法的服务请求
                        throw new Exception("当前服务请求为非法请求，请检查余额是否充足");
                    }

                    //绑定用户
                    MsgSdkHelper.Bind(customerId);

                    // The accept notice is sent only after Bind returns, and
                    // ServiceRequestConnected is raised last, with the whole reception result as
                    // its event data.
                    msgObj.NotifyType = NotifyMsgType.ChatAcceptRequest;
                    MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);

                    _agentParm.ServiceRequestConnected(customerId, new DataEventArgs(reception.Result));
                }
                catch (Exception ex)
                {
                    // The failure event carries the agent id, not a customer id, because on this
                    // path no customer may have been identified.
                    LogHelper.WriteParmLog(ex, "坐席端调用服务接待失败");
                    _agentParm.ServiceReceptionFailed(_gyAgentId, new EventArgs());
                }
            });
        }
        #endregion

        #region 增加接口已满足取即走模式
        /// <summary>
        /// 服务接待请求（取当前坐席排队的用户发送会话请求）
        /// </summary>
        /// <param name="callbackFunc">服务接待后的回调函数</param>
        public void ServiceReception(Action callbackFunc)
        {
            // Same flow as the parameterless overload, but callbackFunc runs in the finally block.
            // It therefore runs after a connect, after a failure event, and also after the silent
            // return for an empty queue, so the caller learns in every case that the attempt has
            // ended.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    //调用排队服务接待接口
                    ApiResult<ReceptionInfoRet> reception = QueueApi.ServiceReceptionApi();
                    if (!reception.Success)
                        throw new Exception(reception.RetMsg);
                    // This return still passes through finally, so callbackFunc runs even when no
                    // user was waiting.
                    if (reception.Result == null || reception.Result.UserInfo == null)
                        return;

                    //绑定用户和坐席
                    string customerId = reception.Result.UserInfo.Id;
                    MsgStandardModel msgObj = new MsgStandardModel();
                    msgObj.Sender = _gyAgentId;
                    msgObj.Receiver = customerId;

                    //通知用户会话请求成功或失败
                    if (!reception.Result.ExpenseResult)
                    {
                        // When the expense check fails, the customer gets ChatRejectRequest and is
                        // never bound, and the exception thrown below becomes
                        // ServiceReceptionFailed followed by the callback.
                        msgObj.NotifyType = NotifyMsgType.ChatRejectRequest;
                        MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);

                        //非法的服务请求
                        throw new Exception("当前服务请求为非法请求，请检查余额是否充足");
                    }

                    //绑定用户
                    MsgSdkHelper.Bind(customerId);

                    msgObj.NotifyType = NotifyMsgType.ChatAcceptRequest;
                    MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);

                    // Raised inside try, so on success subscribers see ServiceRequestConnected
                    // before callbackFunc runs.
                    _agentParm.ServiceRequestConnected(customerId, new DataEventArgs(reception.Result));
                }
                catch (Exception ex)
                {
                    LogHelper.WriteParmLog(ex, "坐席端调用服务接待失败");
                    _agentParm.ServiceReceptionFailed(_gyAgentId, new EventArgs());
                }
                finally
                {
                    //执行回调
                    callbackFunc();
                }
            });
        }
        #endregion

        /// <summary>  
        /// 发送服务评分  
        /// </summary> 
        /// <param name="custid">用户id</param>
        /// <param name="recordid">服务录音记录主键id</param>
        public void SendServiceScore(string custid, string recordid)
        {
            // The record id string is put into SendJsonContent unchanged, under the
            // ServiceRecordId type.
            MsgStandardModel msgObj = new MsgStandardModel();
            msgObj.Sender = _gyAgentId;
            msgObj.Receiver = custid;
            msgObj.NotifyType = NotifyMsgType.ServiceRecordId;
            msgObj.SendJsonContent = recordid;
            MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
        }

        /// <summary>  
        /// 外呼生成服务请求  
        /// </summary>  
        /// <param name="data">需要生成服务请求的数据</param> 
        public void CreateVoiceCall(params object[] data)
        {
            //请求客户端外呼
            string custId = Convert.ToString(data[0] ?? "");
            // A null first element becomes an empty receiver, and an empty data array throws
            // IndexOutOfRangeException. The notice carries no content, only the PhoneAcceptRequest
            // type.
            MsgStandardModel msgObj = new MsgStandardModel();
            msgObj.NotifyType = NotifyMsgType.PhoneAcceptRequest;
            msgObj.Sender = _gyAgentId;
            msgObj.Receiver = custId;
            MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
        }

        /// <summary>  
        /// 释放外呼服务请求  
        /// </summary>  
        public void DropVoiceCall(string custid)
        {
            // Blank or whitespace ids return without sending anything, unlike CreateVoiceCall,
            // which sends even to an empty receiver.
            if (string.IsNullOrWhiteSpace(custid)) return;
            MsgStandardModel msgObj = new MsgStandardModel();
            msgObj.NotifyType = NotifyMsgType.PhoneDisconnected;
            msgObj.Sender = _gyAgentId;
            msgObj.Receiver = custid;
            MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
        }

        /// <summary>  
        /// 外呼会话拒绝  
        /// </summary> 
        public void RejectVoiceCall(string custid)
        {
            // Same blank-id guard as DropVoiceCall; only the notify type differs.
            if (string.IsNullOrWhiteSpace(custid)) return;
            MsgStandardModel msgObj = new MsgStandardModel();
            msgObj.NotifyType = NotifyMsgType.PhoneRejectRequest;
            msgObj.Sender = _gyAgentId;
            msgObj.Receiver = custid;
            MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
        }

        /// <summary>  
        /// 建立远程支持服务  
        /// </summary>  
        /// <param name="data">需要生成服务请求的数据</param> 
        public void RDPConnect(params object[] data)
        {
            //请求客户端建立远程支持
            string custId = Convert.ToString(data[0] ?? "");
            // Elements 0 to 3 are read unconditionally (customer id, customer name, encoded
            // address, session). Element 4 is optional and must be an Icon when present, or the
            // cast below throws InvalidCastException.
            string custName = Convert.ToString(data[1] ?? "");
            MsgStandardModel msgObj = new MsgStandardModel();
            msgObj.NotifyType = NotifyMsgType.RDPAcceptRequest;
            msgObj.Sender = _gyAgentId;
            msgObj.Receiver = custId;
            // The customer gets RDPAcceptRequest before the session is created, so it is notified
            // even if creation later fails; the failure callback then sends RDPDisconnected.
            MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);

            //创建远程协助会话
            string address = HttpUtility.UrlDecode(Convert.ToString(data[2] ?? ""));
            // The address arrives URL-encoded and is decoded here, so for example "%3A" becomes
            // ":".
            string session = Convert.ToString(data[3] ?? "");
            //发起远程支持请求
            Icon icon = data.Length > 4 && data[4] != null ? (Icon)data[4] : null;
            // All four callbacks share the one msgObj captured above. Each overwrites its Receiver
            // with the id in args.Data, the fail and disconnect handlers switch its NotifyType to
            // RDPDisconnected, and Sender stays the agent id. Because ONCONNECT changes only
            // Receiver, the type still reads RDPAcceptRequest after a connect.
            RdSdkHelper.RdpSupportCCCreateSession(new SRC_CreateRemoteParam
            {
                icon = icon,
                custId = custId,
                custName = custName,
                pstrAddress = address,
                pstrSession = session,
                ES_SLREMOTESESSION_ONCREATE = (sender, args) =>
                {
                },
                ES_SLREMOTESESSION_ONCREATEFAIL = (sender, args) =>
                {
                    // A creation failure only notifies the customer; no event is raised on the
                    // agent side.
                    msgObj.NotifyType = NotifyMsgType.RDPDisconnected;
                    msgObj.Receiver = args.Data.ToString();
                    MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
                },
                ES_SLREMOTE_ONCONNECT = (sender, args) =>
                {
                    msgObj.Receiver = args.Data.ToString();
                    // A connected session reports success to the agent through
                    // RDPSupportCreateSucc, using the id supplied by the callback.
                    _agentParm.RDPSupportCreateSucc(msgObj.Receiver, new EventArgs());
                },
                ES_SLREMOTE_ONDISCONNECT = (sender, args) =>
                {
                    //客户端断开远程协助支持
                    msgObj.NotifyType = NotifyMsgType.RDPDisconnected;
                    // A disconnect both tells the customer and raises RDPSupportCreateFailed, so
                    // the agent sees a dropped session through the failure event.
                    msgObj.Receiver = args.Data.ToString();
                    MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
                    _agentParm.RDPSupportCreateFailed(msgObj.Receiver, new EventArgs());
                }
            });
        }

        /// <summary>  
        /// 释放远程支持服务 
        /// </summary> 
        public void RDPDisconnect(params object[] data)
        {
            // Only the first element is used; cancellation errors are logged and swallowed, so the
            // caller never sees them.
            string custId = Convert.ToString(data[0] ?? "");
            try
            {
                RdSdkHelper.RdpSupportCCCancelRequest(custId);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "星河云释放服务失败");
            }
        }

        /// <summary>  
        /// 远程支持会话拒绝  
        /// </summary> 
        public void RejectRDPConnect(string custid)
        {
            // Sends RDPRejectRequest with no content; custid is not checked, so whatever is passed
            // in becomes the receiver.
            MsgStandardModel msgObj = new MsgStandardModel();
            msgObj.NotifyType = NotifyMsgType.RDPRejectRequest;
            msgObj.Sender = _gyAgentId;
            msgObj.Receiver = custid;
            MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
        }

        /// <summary>  
        /// 发送消息  
        /// </summary>  
        /// <param name="objid">发送消息的对象id</param> 
        /// <param name="message">消息体</param>  
        public void SendChatMessage(string objId, string message)
        {
            // Send errors are logged and swallowed, so the caller gets no failure signal. Delivery
            // success is reported separately, when a ChatResponse notification arrives and
            // NotificationFunc raises ChatMessageSendSucc.
            try
            {
                //编辑消息发送体
                MsgStandardModel msgObj = new MsgStandardModel();
                msgObj.NotifyType = NotifyMsgType.ChatMsg;
                msgObj.Sender = _gyAgentId;
                msgObj.Receiver = objId;
                msgObj.SendJsonContent = message;

                //发送消息
                MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "星河云发送普通消息失败");
            }
        }

        /// <summary>  
        /// 发送消息  这是为了适应机器人的消息模式，机器人的消息发送参数与通常的消息发送参数有所区分
        /// </summary>  
        /// <param name="objid">发送消息的对象id</param> 
        /// <param name="message">消息体</param>  
        public void SendChatMessageEx(string objId, string message)
        {
            // Builds exactly the same ChatMsg envelope as SendChatMessage, so at this layer both
            // methods reach the receiver the same way.
            try
            {
                //编辑消息发送体
                MsgStandardModel msgObj = new MsgStandardModel();
                msgObj.NotifyType = NotifyMsgType.ChatMsg;
                msgObj.Sender = _gyAgentId;
                msgObj.Receiver = objId;
                msgObj.SendJsonContent = message;

                //发送消息
                MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "星河云发送普通消息失败");
            }
        }

        /// <summary>
        /// 查询当前坐席的技能队列信息
        /// </summary>
        /// <typeparam name="T">目标类型（坐席端请调用：TransferInfoRet集合）</typeparam>
        /// <param name="agentId">坐席唯一标识</param>
        /// <returns>当前坐席的技能队列信息</returns>
        public IList<T> QueryAgentAcdSkillInfo<T>(string agentId) where T : class
        {
            try
            {
                //调用查询技能转接信息接口
                ApiResult<List<TransferInfoRet>> queryRet = QueueApi.GetTransferInfo();
                if (!queryRet.Success)
                    throw new Exception(queryRet.RetMsg);
                if (queryRet.Result == null)
                    return null;

                // The as cast yields a list only when T is exactly TransferInfoRet, because
                // List<T> is invariant; with T = object the call returns null even on success.
                // Null also comes back on API failure or an empty result, so callers cannot tell
                // these cases apart.
                return queryRet.Result as List<T>;
            }
            catch(Exception ex)
            {
                LogHelper.WriteParmLog(ex, "查询指定坐席的技能队列信息失败");
                return null;
            }
        }

        /// <summary>
        /// 查询当前坐席所处队列的请求数量
        /// </summary>
        /// <param name="agentId">坐席唯一标识</param>
        /// <returns>当前坐席所处队列的请求数量</returns>
        public int QueryQueueNumber(string agentId)
        {
            try
            {
                //调用查询当前坐席所处队列的请求数量接口
                ApiResult<int> number = QueueApi.ServiceQueryQueueNumber();
                if (!number.Success)
                    throw new Exception(number.RetMsg);
                // A negative count is treated as lost queue data. For example, a result of -1
                // throws here, is logged, and the method returns 0, the same value as an empty
                // queue.
                if (number.Result < 0)
                    throw new Exception("坐席所在队列信息丢失");

                return number.Result;
            }
            catch(Exception ex)
            {
                LogHelper.WriteParmLog(ex, "查询排队人数失败");
                return 0;
            }
        }

        /// <summary>
        /// 转接服务请求到其他坐席
        /// </summary>
        /// <param name="custid">用户id</param>
        /// <param name="agentId">目标坐席id</param>
        /// <returns>转接请求是否成功，成功返回true，反之返回false</returns>
        public bool TransToAgent(string custid, string agentId)
        {
            try
            {
                // Both ids are required; a blank one throws into the catch, and the method returns
                // false without calling the API.
                if (string.IsNullOrWhiteSpace(custid) ||
                    string.IsNullOrWhiteSpace(agentId))
                    throw new Exception("转接服务必要参数不完整");

                //调用转接到指定坐席接口
                TransferAgentReq transReq = new TransferAgentReq();
                transReq.ClientUserId = custid;
                transReq.SeatId = agentId;
                ApiResult<bool> transRet = QueueApi.TransToAgent(transReq);
                if (!transRet.Success)
                    throw new Exception(transRet.RetMsg);

                //同步转接成功消息到客户端
                if (transRet.Result)
                {
                    // The customer is told about the transfer only when the server reports true. A
                    // successful call that returns false sends nothing and returns false without
                    // logging.
                    MsgStandardModel msgObj = new MsgStandardModel();
                    msgObj.NotifyType = NotifyMsgType.ServiceTransfer;
                    msgObj.Sender = _gyAgentId;
                    msgObj.Receiver = custid;
                    MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
                }

                return transRet.Result;
            }
            catch(Exception ex)
            {
                LogHelper.WriteParmLog(ex, "将服务请求转接到其他坐席失败");
                return false;
            }
        }

        /// <summary>
        /// 转服务请求到总机
        /// </summary>
        /// <param name="custid">用户id</param>
        /// <param name="skillId">转接入的技能id</param>
        /// <returns>转接请求是否成功，成功返回true，反之返回false</returns>
        public bool TransToQueue(string custid, string skillId = "")
        {
            try
            {
                // Only custid is required; a blank one returns false without calling the API.
                if (string.IsNullOrWhiteSpace(custid))
                    throw new Exception("转接服务必要参数不完整");

                //调用转接入总公司
                RequestParam transReq = new RequestParam(custid);
                // The transfer request carries only the customer id, wrapped in RequestParam.
                ApiResult<bool> transRet = QueueApi.TransToQueue(transReq);
                if (!transRet.Success)
                    throw new Exception(transRet.RetMsg);

                //同步转接成功消息到客户端
                if (transRet.Result)
                {
                    // This sends the same ServiceTransfer notice as TransToAgent, and only on a
                    // true result, so the notice type alone does not show which kind of transfer
                    // happened.
                    MsgStandardModel msgObj = new MsgStandardModel();
                    msgObj.NotifyType = NotifyMsgType.ServiceTransfer;
                    msgObj.Sender = _gyAgentId;
                    msgObj.Receiver = custid;
                    MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
                }

                return transRet.Result;
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "将服务请求转接到总公司失败");
                return false;
            }
        }

        /// <summary>
        /// 保持语音服务会话
        /// </summary>
        /// <param name="custid">用户id</param>
        public void HangonPhoneRequest(string custid)
        {
            // The hold notice reuses PhoneRequest, the type NotificationFunc handles as an
            // incoming phone request, but it goes out here with no content.
            MsgStandardModel msgObj = new MsgStandardModel();
            msgObj.NotifyType = NotifyMsgType.PhoneRequest;
            msgObj.Sender = _gyAgentId;
            msgObj.Receiver = custid;
            MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
        }

        /// <summary>
        /// 保持远程协助会话
        /// </summary>
        /// <param name="custid">用户id</param>
        public void HangonRdpRequest(string custid)
        {
            // Same pattern for remote assistance: RDPRequest is sent with no content.
            MsgStandardModel msgObj = new MsgStandardModel();
            msgObj.NotifyType = NotifyMsgType.RDPRequest;
            msgObj.Sender = _gyAgentId;
            msgObj.Receiver = custid;
            MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
        }

        /// <summary>  
        /// 话务服务器服务请求释放  
        /// </summary>  
        /// <param name="custid">用户id</param>  
        public void Release(string custid)
        {
            //消息通知已断开
            MsgStandardModel msgObj = new MsgStandardModel();
            // The disconnect notice is sent first and outside the try, so a send failure
            // propagates and the remote cancellation below is skipped; a cancellation failure, by
            // contrast, is only logged.
            msgObj.NotifyType = NotifyMsgType.ChatDisconnected;
            msgObj.Sender = _gyAgentId;
            msgObj.Receiver = custid;
            MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);

            //释放远程协助请求
            try
            {
                RdSdkHelper.RdpSupportCCCancelRequest(custid);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "星河云释放服务失败");
            }
        }

        #region 释放资源接口实现
        /// <summary>  
        /// 释放资源  
        /// </summary>  
        /// <param name="flag">是否正常释放。true为正常释放，false为异常情况释放。</param>  
        /// <remarks>  
        /// 如果需要请求服务端释放会话，则需要传入false  
        /// </remarks>  
        public void Dispose(bool flag)
        {
            // All three steps share one try, so if uninitializing the remote component throws, the
            // logout and the message-service quit are both skipped and only the log entry remains.
            // Logout runs only when flag is false.
            try
            {
                //释放远程协助组件资源
                RdSdkHelper.RdpSupportCCUninitialize();
                //坐席登出
                if (!flag) QueueApi.ServiceLogoutApi();
                //注销消息服务客户端
                MsgSdkHelper.Quit();
            }
            catch(Exception ex)
            {
                LogHelper.WriteParmLog(ex, "星河云释放服务失败");
            }
        }
        #endregion

        #region 退出服务请求
        public void QuitServiceRequest()
        {
            // Unlike DropServiceRequest, this only starts the asynchronous quit and raises no
            // ServiceRequestDisconnected event itself.
            MsgSdkHelper.AsyncQuit();
        }
        #endregion

        #region 消息服务事件处理函数
        /// <summary>
        /// 服务端发送的消息处理函数
        /// </summary>
        /// <param name="sender">消息接收者的标识名称</param>
        /// <param name="args">消息参数类</param>
        private void NotificationFunc(object sender, NotifyEventArgs args)
        {
            try
            {
                // Every incoming notification is serialized to JSON and logged before dispatch; if
                // this throws, the catch below skips dispatch for that notification.
                LogHelper.WriteParmLog("测试日志：" + CommonTools.SerializeObjectJsonTo(args.ContentObj), "服务端接收通知【消息测试日志】");

                //编辑通知消息
                MsgStandardModel msgObj = args.ContentObj;

                // Dispatch is by NotifyType; ChatRequest and any type not listed are ignored
                // without raising an event.
                switch (msgObj.NotifyType)
                {
                    // ChatMsg passes the callback's sender argument as the event sender, while the
                    // other cases use msgObj.Sender from the message body.
                    case NotifyMsgType.ChatMsg:
                        {
                            //推送普通消息
                            _agentParm.ChatMessageReceived(sender, new MyChatMessageEventArgs(sender, msgObj.SendJsonContent));
                            break;
                        }
                    case NotifyMsgType.ChatResponse:
                        {
                            //发送消息成功
                            _agentParm.ChatMessageSendSucc(sender, new EventArgs());
                            break;
                        }
                    case NotifyMsgType.ChatRequest:
                        {
                            //新排队会话请求通知
                            break;
                        }
                    case NotifyMsgType.PhoneRequest:
                        {
                            //客户端设置语音支持成功
                            SendVoiceModel phoneObj = CommonTools.DeserializeJsonToObject<SendVoiceModel>(msgObj.SendJsonContent);
                            string phoneNumber = phoneObj.PhoneNumber;
                            _agentParm.PhoneRequest(msgObj.Sender, new DataEventArgs(phoneNumber));
                            break;
                        }
                    case NotifyMsgType.RDPRequest:
                        {
                            //远程请求
                            SendRDModel rdObj = CommonTools.DeserializeJsonToObject<SendRDModel>(msgObj.SendJsonContent);
                            string address = rdObj.RdAddress;
                            string session = rdObj.ClientSession;
                            _agentParm.RDPRequest(msgObj.Sender, new DataEventArgs(new string[] { address, session }));
                            break;
                        }
                    case NotifyMsgType.PhoneNullRequest:
                        {
                            //客户端语音通道不能用
                            _agentParm.PhoneSupportNull(msgObj.Sender, new EventArgs());
                            break;
                        }
                    case NotifyMsgType.PhoneAcceptRequest:
                        {
                            //客户端接受语音支持
                            SendVoiceModel phoneObj = CommonTools.DeserializeJsonToObject<SendVoiceModel>(msgObj.SendJsonContent);
                            string phoneNumber = phoneObj.PhoneNumber;
                            _agentParm.PhoneSupportAccepted(msgObj.Sender, new DataEventArgs(phoneNumber));
                            break;
                        }
                    case NotifyMsgType.PhoneRejectRequest:
                        {
                            //客户端拒绝语音支持
                            _agentParm.PhoneSupportRejected(msgObj.Sender, new EventArgs());
                            break;
                        }
                    case NotifyMsgType.HangupPhoneRequest:
                        {
                            //客户端释放语音支持
                            _agentParm.PhoneSupportClosed(msgObj.Sender, new EventArgs());
                            break;
                        }
                    case NotifyMsgType.RDPAcceptRequest:
                        {
                            //客户端接受远程支持
                            SendRDModel rdObj = CommonTools.DeserializeJsonToObject<SendRDModel>(msgObj.SendJsonContent);
                            string address = rdObj.RdAddress;
                            string session = rdObj.ClientSession;
                            _agentParm.RDPSupportAccepted(msgObj.Sender, new DataEventArgs(new string[] { address, session }));
                            break;
                        }
                    case NotifyMsgType.RDPRejectRequest:
                        {
                            //客户端拒绝远程支持
                            _agentParm.RDPSupportRejected(msgObj.Sender, new EventArgs());
                            break;
                        }
                    case NotifyMsgType.HangupRdpRequest:
                        {
                            //客户端释放远程支持
                            _agentParm.RDPSupportClosed(msgObj.Sender, new EventArgs());
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Any exception from parsing or from a subscriber is logged and swallowed here, so
                // it never reaches the message service's callback.
                LogHelper.WriteParmLog(ex, "星河云消息服务接收通知处理失败");
            }
        }

        /// <summary>
        /// 消息中心断开之后的处理函数
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="args">参数</param>
        private void QuitFunc(object sender, EventArgs args)
        {
            // Called both by the message service on disconnect and directly by DropServiceRequest,
            // with the agent id as sender. Either way it raises ServiceRequestDisconnected with
            // empty EventArgs, and subscriber exceptions are only logged.
            try
            {
                _agentParm.ServiceRequestDisconnected(sender, new EventArgs());
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "星河云消息服务接收掉线通知处理失败");
            }
        }
        #endregion
    }
}
