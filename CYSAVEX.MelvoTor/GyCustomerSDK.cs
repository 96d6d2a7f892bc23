/*
 * Gives the customer side one shared client that logs a user in, opens a service request with a
 * remote agent, and then relays chat, phone and remote desktop traffic over a message service.
 * CreateCustSDK returns the one instance, and CreateSDK must store the callback parameters before
 * any other member runs, because every outcome is reported through delegates on _custParm.
 * CreateServiceRequest authorizes the request, registers with the message service under the
 * customer id and joins the queue, all on a background task. The agent id is set only when
 * NotificationFunc receives a chat acceptance. The static fields for customer, agent and open
 * request are shared state, cleared by rejection, disconnect and QuitFunc, and each method that
 * sends to the agent first requires an agent id.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using CYSAVEX.Common.Api;
using CYSAVEX.Common.Cache;
using CYSAVEX.MelvoTor.HttpRequest;
using CYSAVEX.MelvoTor.Model.GY;
using CYSAVEX.MelvoTor.Helper;
using CYSAVEX.MelvoTor.Model;
using CYSAVEX.MelvoTor.Model.Msg;
using CYSAVEX.MelvoTor.Model.Rdp;
using System.Windows.Forms;
using CYSAVEX.Common;
using System.Web;

namespace CYSAVEX.MelvoTor
{
    /// <summary>
    /// 智能客服客户端SDK
    /// </summary>
    public sealed class GyCustomerSDK : ICustomerSDK
    {
        /// <summary>
        /// Holds the event callbacks and the message host and port given to CreateSDK. It is null
        /// until then, so any member that raises an event depends on CreateSDK having run first.
        /// </summary>
        private GyCustomerCreateParam _custParm = null;
        private static GyCustomerSDK _gyCustSdk = null;//智能客服客户端SDK实例
        /// <summary>
        /// Customer id of the current request, taken from the first argument of
        /// CreateServiceRequest or from a new GUID. It is the Sender of every outgoing message and
        /// the sender of most raised events.
        /// </summary>
        private static string _gyCustId = null;//客户ID
        /// <summary>
        /// Agent id, set only when a ChatAcceptRequest notification arrives. It is cleared on
        /// rejection, on disconnect and at the start of each new request. While it is blank, every
        /// send method throws into its own catch instead of sending.
        /// </summary>
        private static string _gAgentId = null;//坐席ID
        /// <summary>
        /// Being private, the constructor means instances come only from CreateCustSDK.
        /// </summary>
        private GyCustomerSDK()
        {
        }
        /// <summary>
        /// 创建智能客服客户端SDK实例
        /// </summary>
        /// <returns></returns>
        public static GyCustomerSDK CreateCustSDK()
        {
            // The instance is created lazily, and every later call returns the same one, so login
            // state and _custParm are shared by all callers.
            if (_gyCustSdk == null)
                _gyCustSdk = new GyCustomerSDK();
            return _gyCustSdk;
        }

        /// <summary>
        /// The open service request: the customer id it was created for, from CreateSucc until it
        /// is cancelled, rejected, failed or disconnected; null when none is open.
        /// </summary>
        private static object _serviceRequest = null;

        #region ICustomerSDK接口
        /// <summary>
        /// Set by CustLogin and cleared by CustLogout.
        /// </summary>
        public bool IsLoggedIn { get; private set; }

        public string UserName { get; private set; }

        /// <summary>
        /// Returns the customer id while a request is open and null otherwise, so callers can test
        /// it for null.
        /// </summary>
        public object ServiceRequest
        {
            get { return _serviceRequest; }
        }

        /// <summary>
        /// Name of the remote desktop session sent to the agent; empty when none is open.
        /// </summary>
        public string RDPSessionId { get; private set; } = string.Empty;

        /// <summary>
        /// A blank user name is refused through UserLogindFailed.
        /// </summary>
        public void CustLogin(string userName)
        {
            if (string.IsNullOrWhiteSpace(userName))
            {
                // On refusal, IsLoggedIn and UserName keep their previous values.
                this._custParm.UserLogindFailed?.Invoke(this, new ErrorEventArgs("用户名为空"));
                return;
            }
            UserName = userName;
            IsLoggedIn = true;
            this._custParm.UserLoggedIn?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Ends an open service request before logging out.
        /// </summary>
        public void CustLogout()
        {
            // Logging out while not logged in does nothing and raises no event.
            if (!IsLoggedIn)
                return;
            // Dropping quits the message service and runs QuitFunc, so ServiceRequestDisconnected
            // is raised before UserLoggedOut.
            if (_serviceRequest != null)
                DropServiceRequest();
            IsLoggedIn = false;
            UserName = null;
            this._custParm.UserLoggedOut?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Answers the SDK version through GetVersionEvent.
        /// </summary>
        public void GetVersion()
        {
            this._custParm.GetVersionEvent?.Invoke(GetType().Assembly.GetName().Version.ToString(), new EventArgs());
        }

        /// <summary>
        /// Only stores the parameters and connects nothing. The argument must be a
        /// GyCustomerCreateParam. Otherwise the cast throws InvalidCastException, which is logged
        /// and put into msg, the method returns false, and _custParm keeps its earlier value.
        /// </summary>
        public bool CreateSDK(CustomerCreateBaseParam param, out string msg)
        {
            msg = string.Empty;
            try
            {
                _custParm = (GyCustomerCreateParam)(object)param;
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex.ToString(), "客户端创建智能云客服链接异常", LogHelper.LogType.ERROR);
                msg = ex.Message;
                return false;
            }
        }
        public void CreateServiceRequest(params object[] data)
        {
            // The work runs on a pool task, so the call returns at once. Success, no seats and
            // failure are reported only through callbacks, raised on that pool thread.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    //初始化消息处理配置参数
                    Model.Msg.Mibenia_MsgParam messageParam = new Model.Msg.Mibenia_MsgParam()
                    {
                        MsgHost = _custParm.SdkIp,
                        MsgPort = _custParm.SdkPort,
                        ES_MSG_NOTIFICATION = new EventHandler<NotifyEventArgs>(NotificationFunc),
                        ES_MSG_QUIT = new EventHandler<EventArgs>(QuitFunc)
                    };
                    //授权当前请求的合法性
                    object custId = data != null && data.Length > 0 ? data[0] : null;
                    // When no first argument is given, the id is a new GUID in "N" format: 32 hex
                    // digits with no hyphens.
                    _gyCustId = Convert.ToString(custId ?? Guid.NewGuid().ToString("N"));
                    // A new request has no agent until one accepts it.
                    _gAgentId = null;
                    // The check has two levels. Success false means the call itself failed, and
                    // Result false means the request was refused. Both throw into the catch, which
                    // raises ServiceRequestCreateFailed.
                    ApiResult<bool> authResult = ServiceApi.AuthRequestLegal(_gyCustId);
                    if (!authResult.Success)
                        throw new Exception(authResult.Message);
                    if (!authResult.Result)
                        throw new Exception("当前服务请求为非法请求，请检查余额是否充足");
                    //初始化并开启消息服务
                    MsgSdkHelper.InitMsgService(messageParam);
                    // The message service is initialised with the handlers before Register. That
                    // way notifications and quit events for this customer id reach
                    // NotificationFunc and QuitFunc.
                    bool msgRet = MsgSdkHelper.Register(_gyCustId);
                    if (!msgRet)
                        throw new Exception("消息服务注册失败，请检查网络后重试");
                    //校验队列数据并加入请求队列
                    ApiResult<bool> customerRes = QueueApi.CustomerRegisterQueueApi();
                    if (!customerRes.Success)
                        throw new Exception(customerRes.Message);
                    // With no agent online, ServiceRequestNoSeats is raised instead of a failure,
                    // and _serviceRequest stays null.
                    if (!customerRes.Result)
                    {
                        LogHelper.WriteParmLog("暂无在线客服，请稍后再试", "星辰发送语音服务请求失败", LogHelper.LogType.ERROR);
                        this._custParm.ServiceRequestNoSeats(_gyCustId, new EventArgs());
                        return;
                    }
                    // The open request is recorded before the success events, so their handlers
                    // already see it. The actual connection arrives later as ChatAcceptRequest in
                    // NotificationFunc.
                    _serviceRequest = _gyCustId;
                    this._custParm.ServiceRequestCreateSucc(_gyCustId, new EventArgs());
                    this._custParm.ServiceRequestQueuing(_gyCustId, new EventArgs());
                }
                catch (Exception ex)
                {
                    LogHelper.WriteParmLog(ex, "星辰发送语音服务请求失败", LogHelper.LogType.ERROR);
                    // The failure event carries whatever customer id is stored, which is the new
                    // id if the failure came after it was assigned.
                    this._custParm.ServiceRequestCreateFailed(_gyCustId, new EventArgs());
                }
            });
        }
        /// <summary>
        /// Even when the quit or the queue cancellation throws, the open request is cleared and
        /// ServiceRequestCancelled is still raised.
        /// </summary>
        public void CancelServiceQueuing()
        {
            try
            {
                //取消节点排队
                MsgSdkHelper.AsyncQuit();
                QueueApi.AsyncCustomerCancelQueuingApi();
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "星辰取消服务请求排队失败", LogHelper.LogType.ERROR);
            }
            _serviceRequest = null;
            this._custParm.ServiceRequestCancelled(_gyCustId, new EventArgs());
        }
        public void QuitServiceRequest()
        {
            // Only asks the message service to quit. State is cleared later, if and when the
            // service raises its quit event into QuitFunc.
            MsgSdkHelper.AsyncQuit();
        }
        public void DropServiceRequest()
        {
            // Unlike QuitServiceRequest, this clears the request and agent at once through
            // QuitFunc. It passes the current agent id as the sender, without waiting for the
            // service's quit event.
            MsgSdkHelper.AsyncQuit();
            QuitFunc(_gAgentId, new EventArgs());
        }
        public void RequestPhoneSupport(string phoneNumber)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_gAgentId))
                    throw new Exception("当前账号还未建立在线服务");
                MsgStandardModel msgObj = new MsgStandardModel();
                msgObj.NotifyType = NotifyMsgType.PhoneRequest;
                msgObj.Sender = _gyCustId;
                msgObj.Receiver = _gAgentId;
                // The phone number is wrapped in SendVoiceModel and sent as JSON. The agent id is
                // both the message Receiver and the send target.
                msgObj.SendJsonContent = CommonTools.SerializeObjectJsonTo<SendVoiceModel>(new SendVoiceModel(phoneNumber));
                MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "星辰发送语音服务请求失败", LogHelper.LogType.ERROR);
                // DataEventArgs(true) marks a failed phone request that the customer started. The
                // response and hangup paths pass false.
                _custParm.PhoneSupportCreateFailed(_gyCustId, new DataEventArgs(true));
            }
        }
        public void RequestRDPSupport()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_gAgentId))
                    throw new Exception("当前账号还未建立在线服务");
                // rdObj is captured by both lambdas and filled in over time: RdAddress on client
                // login and ClientSession on session creation. The request is sent only after both
                // are set.
                SendRDModel rdObj = new SendRDModel("", "");
                // The callbacks chain as follows: initialize the desktop client, create a session
                // on login, and send RDPRequest to the agent once the session exists. Every
                // connect, login or session failure goes to RDPSupportCreateFailed.
                RdSdkHelper.RdpSupportInitialize(new SRC_CreateClientParam()
                {
                    ES_SLCLIENT_ONCONNECT = new EventHandler<SRC_EventArgs>((sender, args) => { }),
                    ES_SLCLIENT_ONCONNECTFAIL = new EventHandler<SRC_EventArgs>(RDPSupportCreateFailed),
                    ES_SLCLIENT_ONDISCONNECT = new EventHandler<SRC_EventArgs>((sender, args) => { }),
                    ES_SLCLIENT_ONLOGIN = new EventHandler<SRC_EventArgs>((sender, args) =>
                    {
                        // The address is URL-encoded before it is stored, and a null Data is
                        // stored as an empty string.
                        rdObj.RdAddress = HttpUtility.UrlEncode(Convert.ToString(args.Data ?? ""));
                        RdSdkHelper.RdpSupportCreateSession();
                    }),
                    ES_SLCLIENT_ONLOGINFAIL = new EventHandler<SRC_EventArgs>(RDPSupportCreateFailed),
                    ES_SLSESSION_ONCREATE = new EventHandler<SRC_EventArgs>((sender, args) =>
                    {
                        string rdAddress = HttpUtility.UrlDecode(rdObj.RdAddress);
                        rdObj.ClientSession = Convert.ToString(args.Data ?? "");
                        // RDPSessionId becomes non-empty only once a session exists. It stays
                        // empty if login or session creation fails.
                        RDPSessionId = rdObj.ClientSession;
                        MsgStandardModel msgObj = new MsgStandardModel();
                        msgObj.NotifyType = NotifyMsgType.RDPRequest;
                        msgObj.Sender = _gyCustId;
                        msgObj.Receiver = _gAgentId;
                        msgObj.SendJsonContent = CommonTools.SerializeObjectJsonTo<SendRDModel>(rdObj);
                        MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
                    }),
                    ES_SLSESSION_ONCREATEFAIL = new EventHandler<SRC_EventArgs>(RDPSupportCreateFailed),
                    ES_SLSESSION_ONCONNECTED = new EventHandler<SRC_EventArgs>((sender, args) => { }),
                    ES_SLSESSION_ONDISCONNECTED = new EventHandler<SRC_EventArgs>((sender, args) => { })
                });
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "星辰发送远程服务请求失败", LogHelper.LogType.ERROR);
                // A synchronous exception takes the same failure path as the asynchronous
                // callbacks, with SRC_EventArgs built from nulls.
                RDPSupportCreateFailed(_gyCustId, new SRC_EventArgs(null, null, null));
            }
        }
        public void SendChatMessage(string message)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_gAgentId))
                    throw new Exception("当前账号还未建立在线服务");
                MsgStandardModel msgObj = new MsgStandardModel();
                msgObj.NotifyType = NotifyMsgType.ChatMsg;
                msgObj.Sender = _gyCustId;
                msgObj.Receiver = _gAgentId;
                // The text is sent as raw content, not JSON-wrapped. Failures, including having no
                // agent, are only logged and raise no event.
                msgObj.SendJsonContent = message;
                MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "星辰发送普通消息失败", LogHelper.LogType.ERROR);
            }
        }
        public void SendChatMessageEx(string message)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_gAgentId))
                    throw new Exception("当前账号还未建立在线服务");
                MsgStandardModel msgObj = new MsgStandardModel();
                msgObj.NotifyType = NotifyMsgType.ChatMsg;
                msgObj.Sender = _gyCustId;
                msgObj.Receiver = _gAgentId;
                // Same body as SendChatMessage: raw text, and failures are only logged.
                msgObj.SendJsonContent = message;
                MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "星辰发送普通消息失败", LogHelper.LogType.ERROR);
            }
        }
        public void CancelRDPSupport()
        {
            // The session id is cleared before the cancel call, so it is empty even if the cancel
            // throws.
            RDPSessionId = string.Empty;
            RdSdkHelper.RdpSupportCancelRequest();
        }
        public void Dispose(bool flag)
        {
            try
            {
                // Stops the message service and any desktop session synchronously. When flag is
                // false, it also leaves the queue through the blocking cancel call. Errors are
                // only logged, and the static ids are left as they are.
                MsgSdkHelper.Quit();
                RdSdkHelper.RdpSupportCancelRequest();
                if (!flag)
                    QueueApi.CustomerCancelQueuingApi();
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "星辰释放服务失败", LogHelper.LogType.ERROR);
            }
        }
        public void ResponsePhoneSupport(bool flag, string phoneNumber = "")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_gAgentId))
                    throw new Exception("当前账号还未建立在线服务");
                MsgStandardModel msgObj = new MsgStandardModel();
                // A blank phone number always sends PhoneDisconnected, whatever flag is. Otherwise
                // flag picks accept or reject. For example, (true, "") sends PhoneDisconnected and
                // (false, "123") sends PhoneRejectRequest.
                msgObj.NotifyType = string.IsNullOrWhiteSpace(phoneNumber) ? NotifyMsgType.PhoneDisconnected : (flag ? NotifyMsgType.PhoneAcceptRequest : NotifyMsgType.PhoneRejectRequest);
                msgObj.Sender = _gyCustId;
                msgObj.Receiver = _gAgentId;
                msgObj.SendJsonContent = CommonTools.SerializeObjectJsonTo<SendVoiceModel>(new SendVoiceModel(phoneNumber));
                MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "响应语音通话请求失败", LogHelper.LogType.ERROR);
                _custParm.PhoneSupportCreateFailed(_gyCustId, new DataEventArgs(false));
            }
        }
        public void ClosePhoneSupport()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_gAgentId))
                    throw new Exception("当前账号还未建立在线服务");
                MsgStandardModel msgObj = new MsgStandardModel();
                msgObj.NotifyType = NotifyMsgType.HangupPhoneRequest;
                msgObj.Sender = _gyCustId;
                msgObj.Receiver = _gAgentId;
                // A hangup message carries no content.
                MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "挂断语音通话请求失败", LogHelper.LogType.ERROR);
                _custParm.PhoneSupportCreateFailed(_gyCustId, new DataEventArgs(false));
            }
        }
        public void ResponseRdpSupport(bool flag)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_gAgentId))
                    throw new Exception("当前账号还未建立在线服务");
                MsgStandardModel msgObj = new MsgStandardModel();
                // A rejection is sent at once. An acceptance is sent only after the local desktop
                // session is created, through the same msgObj captured by the lambda, with the
                // address and session as JSON content.
                msgObj.NotifyType = flag ? NotifyMsgType.RDPAcceptRequest : NotifyMsgType.RDPRejectRequest;
                msgObj.Sender = _gyCustId;
                msgObj.Receiver = _gAgentId;
                if (flag)
                {
                    SendRDModel rdObj = new SendRDModel("", "");
                    RdSdkHelper.RdpSupportInitialize(new SRC_CreateClientParam()
                    {
                        ES_SLCLIENT_ONCONNECT = new EventHandler<SRC_EventArgs>((sender, args) => { }),
                        ES_SLCLIENT_ONCONNECTFAIL = new EventHandler<SRC_EventArgs>(AgentRDPSupportCreateFailed),
                        ES_SLCLIENT_ONDISCONNECT = new EventHandler<SRC_EventArgs>((sender, args) => { }),
                        ES_SLCLIENT_ONLOGIN = new EventHandler<SRC_EventArgs>((sender, args) =>
                        {
                            rdObj.RdAddress = HttpUtility.UrlEncode(Convert.ToString(args.Data ?? ""));
                            RdSdkHelper.RdpSupportCreateSession();
                        }),
                        ES_SLCLIENT_ONLOGINFAIL = new EventHandler<SRC_EventArgs>(AgentRDPSupportCreateFailed),
                        ES_SLSESSION_ONCREATE = new EventHandler<SRC_EventArgs>((sender, args) =>
                        {
                            string rdAddress = HttpUtility.UrlDecode(rdObj.RdAddress);
                            rdObj.ClientSession = Convert.ToString(args.Data ?? "");
                            RDPSessionId = rdObj.ClientSession;
                            // The acceptance goes out only here, so if login or session creation
                            // fails, the agent receives no reply and AgentRDPSupportCreateFailed
                            // runs instead.
                            msgObj.SendJsonContent = CommonTools.SerializeObjectJsonTo<SendRDModel>(rdObj);
                            MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
                        }),
                        ES_SLSESSION_ONCREATEFAIL = new EventHandler<SRC_EventArgs>(AgentRDPSupportCreateFailed),
                        ES_SLSESSION_ONCONNECTED = new EventHandler<SRC_EventArgs>((sender, args) => { }),
                        ES_SLSESSION_ONDISCONNECTED = new EventHandler<SRC_EventArgs>((sender, args) => { })
                    });
                }
                else
                    MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "响应远程协助请求失败", LogHelper.LogType.ERROR);
                // Uses the agent-started failure path, which reports false, unlike
                // RequestRDPSupport.
                AgentRDPSupportCreateFailed(_gyCustId, new SRC_EventArgs(null, null, null));
            }
        }
        public void CloseRdpSupport()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_gAgentId))
                    throw new Exception("当前账号还未建立在线服务");
                MsgStandardModel msgObj = new MsgStandardModel();
                msgObj.NotifyType = NotifyMsgType.HangupRdpRequest;
                // Cleared before sending, so the session id is empty even if the send fails.
                RDPSessionId = string.Empty;
                msgObj.Sender = _gyCustId;
                msgObj.Receiver = _gAgentId;
                MsgSdkHelper.SendMsg(msgObj.Receiver, msgObj);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "挂断远程服务请求失败", LogHelper.LogType.ERROR);
                // A failed hangup is reported through the RDP failure callback.
                _custParm.RDPSupportCreateFailed(_gyCustId, new DataEventArgs(false));
            }
        }
        #endregion

        #region 辅助方法
        //接收通知调用Sdk事件索引
        private void NotificationFunc(object sender, NotifyEventArgs args)
        {
            try
            {
                // Every incoming notification is serialized to JSON and logged at ERROR level
                // before it is dispatched.
                LogHelper.WriteParmLog("测试日志：" + CommonTools.SerializeObjectJsonTo<MsgStandardModel>(args.ContentObj), "客户端接收通知【消息测试日志】", LogHelper.LogType.ERROR);
                var contentObj = args.ContentObj;
                // Dispatches on NotifyType. The sender is treated as the agent's id.
                switch (contentObj.NotifyType)
                {
                    case NotifyMsgType.ChatMsg:
                        //聊天消息（坐席->客户）
                        this._custParm.ChatMessageReceived(sender, new MyChatMessageEventArgs(sender, contentObj.SendJsonContent, (RobotRetParam)null));
                        break;
                    case NotifyMsgType.ChatResponse:
                        //聊天消息回执（坐席->客户）
                        this._custParm.ChatMessageSendSucc(sender, new EventArgs());
                        break;
                    case NotifyMsgType.ChatAcceptRequest:
                        //聊天请求接收（坐席->客户）
                        _gAgentId = Convert.ToString(sender ?? "");
                        this._custParm.ServiceRequestConnected(sender, new EventArgs());
                        break;
                    case NotifyMsgType.ChatRejectRequest:
                        //聊天请求拒绝（坐席->客户）
                        MsgSdkHelper.AsyncQuit();
                        _serviceRequest = null;
                        _gAgentId = null;
                        this._custParm.ServiceRequestRejected(sender, new EventArgs());
                        break;
                    case NotifyMsgType.ChatDisconnected:
                        //坐席聊天方式下线（坐席->客户）
                        MsgSdkHelper.AsyncQuit();
                        // The agent going offline quits the message service and then raises
                        // ServiceRequestDisconnected through QuitFunc.
                        QuitFunc(sender, new EventArgs());
                        break;
                    case NotifyMsgType.ServiceTransfer:
                        //当前服务转接（坐席->客户）
                        MsgSdkHelper.Retry();
                        this._custParm.ServiceRequestTransfer(sender, new EventArgs());
                        break;
                    case NotifyMsgType.PhoneAcceptRequest:
                        //通话请求接收（坐席->客户）
                        this._custParm.PhoneSupportConnected(sender, new EventArgs());
                        break;
                    case NotifyMsgType.PhoneRejectRequest:
                        //通话请求拒绝（坐席->客户）
                        this._custParm.PhoneSupportRejected(sender, new EventArgs());
                        break;
                    case NotifyMsgType.PhoneDisconnected:
                        //通话挂断（坐席->客户）
                        this._custParm.PhoneSupportDisconnected(sender, new EventArgs());
                        break;
                    case NotifyMsgType.RDPAcceptRequest:
                        //桌面控制请求接收（坐席->客户）
                        this._custParm.RDPSupportConnected(sender, new EventArgs());
                        break;
                    case NotifyMsgType.RDPRejectRequest:
                        //桌面控制请求拒绝（坐席->客户）
                        RdSdkHelper.RdpSupportCancelRequest();
                        RDPSessionId = string.Empty;
                        this._custParm.RDPSupportRejected(sender, new EventArgs());
                        break;
                    case NotifyMsgType.RDPDisconnected:
                        //桌面控制挂断（坐席->客户）
                        RdSdkHelper.RdpSupportCancelRequest();
                        RDPSessionId = string.Empty;
                        this._custParm.RDPSupportDisconnected(sender, new EventArgs());
                        break;
                    case NotifyMsgType.PhoneRequest:
                        //申请语音服务（坐席->客户）
                        this._custParm.PhoneSupportRequested(sender, new EventArgs());
                        break;
                    case NotifyMsgType.RDPRequest:
                        //申请远程服务（坐席->客户）
                        this._custParm.RDPSupportRequested(sender, new EventArgs());
                        break;
                    case NotifyMsgType.ServiceRecordId:
                        //服务记录ID
                        if (!string.IsNullOrWhiteSpace(contentObj.SendJsonContent))
                            CacheHelper.SetCache("cysavex_client_servicerecordid", contentObj.SendJsonContent);
                        break;
                    default:
                        // Notification types not listed here are ignored.
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any handler are logged and not passed back to the message
                // service.
                LogHelper.WriteParmLog(ex, "星辰消息服务接收通知处理失败", LogHelper.LogType.ERROR);
            }
        }
        //接收掉线通知调用Sdk事件索引
        private void QuitFunc(object sender, EventArgs args)
        {
            try
            {
                // Used both for the message service's quit event and for local drops; the agent
                // no longer serves.
                _serviceRequest = null;
                _gAgentId = null;
                // The sender is passed through unchanged: the notifying agent, or the stored agent
                // id on a local drop.
                this._custParm.ServiceRequestDisconnected(sender, new EventArgs());
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "星辰消息服务接收掉线通知处理失败", LogHelper.LogType.ERROR);
            }
        }
        //远程桌面发起失败事件索引【客户端发起】
        private void RDPSupportCreateFailed(object sender, SRC_EventArgs args)
        {
            try
            {
                // Cancels the partly built desktop session and clears its id. It then reports
                // true, marking a customer-started request. The sender and args are ignored, and
                // the customer id is always reported.
                RdSdkHelper.RdpSupportCancelRequest();
                RDPSessionId = string.Empty;
                this._custParm.RDPSupportCreateFailed(_gyCustId, new DataEventArgs(true));
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "星辰创建远程桌面【客户端发起】处理失败", LogHelper.LogType.ERROR);
            }
        }
        //远程桌面发起失败事件索引【坐席端发起】
        private void AgentRDPSupportCreateFailed(object sender, SRC_EventArgs args)
        {
            try
            {
                // Same cleanup as RDPSupportCreateFailed, but reports false to mark a request the
                // agent started.
                RdSdkHelper.RdpSupportCancelRequest();
                RDPSessionId = string.Empty;
                this._custParm.RDPSupportCreateFailed(_gyCustId, new DataEventArgs(false));
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "星辰创建远程桌面【坐席端发起】处理失败", LogHelper.LogType.ERROR);
            }
        }
        #endregion
    }
}
