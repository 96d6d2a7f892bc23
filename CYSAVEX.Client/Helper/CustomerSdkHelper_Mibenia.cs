/*
 * Wraps one customer-service SDK instance behind static calls for chat, queuing, voice and
 * remote-assistance requests. CreateSDK must run first: it builds the SDK, routes the SDK's
 * callbacks to a Dialogue_Page's handlers, keeps three of those handlers in static members, and
 * connects using the configured address and port. Every other method dereferences the stored SDK.
 * Chat text goes to the SDK in size-limited chunks. Robot questions go through AccountBiz on a
 * started task, and the reply comes back through the same received-message handler, while the
 * robot's session id is carried between requests in a static property.
 */
using System;
using System.Linq;
using System.Text;
using CYSAVEX.BLL;
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.MelvoTor;
using CYSAVEX.MelvoTor.Model;
using CYSAVEX.MelvoTor.Model.GY;
using CYSAVEX.Model;
using CYSAVEX.Model.ApiRequestParam;
using System.Threading.Tasks;
using CYSAVEX.Client.MyPage;

namespace CYSAVEX.Client.Helper
{
    public sealed class CustomerSdkHelper_Mibenia
    {
        /// <summary>
        /// The class is static-only; the private constructor stops instances from being made.
        /// </summary>
        private CustomerSdkHelper_Mibenia() { }

        //最近一次会话ID
        private static string SessionId { get; set; }
        //最近一次路由数据
        private static string RouteData { get; set; }
        //客户手机号
        private static string PhoneNumber
        {
            get
            {
                // A null phone becomes empty and hyphens are removed, so "12-34" is sent as
                // "1234".
                return (StaticData.LoginUser.Phone ?? string.Empty).Replace("-", string.Empty);
            }
        }
        //检查是否允许进入会话
        private static event Func<bool> CheckAllowIntoEvent;
        //不允许进入会话
        private static event Action NotAllowIntoEvent;
        //收到消息
        private static EventHandler<MyChatMessageEventArgs> ChatMessageReceived { get; set; }
        // CustomerSdkHelper物件
        private static ICustomerSDK _custSdk = null;
        public static void CreateSDK(Dialogue_Page page)
        {
            string binPath = string.Empty;
            // Each call replaces the stored SDK, but the static events below keep handlers from
            // earlier calls. Handlers are only added here and never removed, so a second page adds
            // its handlers alongside the first.
            _custSdk = GyCustomerSDK.CreateCustSDK();
            //构造参数
            GyCustomerCreateParam custSdkParam = new GyCustomerCreateParam();

            custSdkParam.UserLoggedIn += page.UserLoggedIn_Func;
            custSdkParam.UserLoggedOut += page.UserLoggedOut_Func;
            custSdkParam.UserLogindFailed += page.UserLoginFailed_Func;

            custSdkParam.ServiceRequestCreateSucc += page.ServiceRequestCreateSucc_Func;
            custSdkParam.ServiceRequestNoSeats += page.ServiceRequestNoSeats_Func;
            custSdkParam.ServiceRequestCreateFailed += page.ServiceRequestCreateFail_Func;
            custSdkParam.ServiceRequestQueuing += page.ServiceRequestQueuing_Func;
            custSdkParam.ServiceRequestCancelled += page.ServiceRequestCancelled_Func;
            custSdkParam.ServiceRequestTransfer += page.ServiceRequestTransfer_Func;

            custSdkParam.ServiceRequestConnected += page.ServiceRequestConnected_Func;
            custSdkParam.ServiceRequestRejected += page.ServiceRequestRejected_Func;
            custSdkParam.ServiceRequestEnd += page.ServiceRequestEnd_Func;
            custSdkParam.ServiceRequestDisconnected += page.ServiceRequestDisconnected_Func;

            custSdkParam.ChatMessageSendSucc += page.ChatMessageSendSucc_Func;
            custSdkParam.ChatMessageReceived += page.ChatMessageReceived_Func;

            custSdkParam.PhoneSupportCreateFailed += page.PhoneSupportCreateFailed_Func;
            custSdkParam.PhoneSupportConnected += page.PhoneSupportConnected_Func;
            custSdkParam.PhoneSupportRejected += page.PhoneSupportRejected_Func;
            custSdkParam.PhoneSupportDisconnected += page.PhoneSupportDisconnected_Func;

            custSdkParam.RDPSupportCreateFailed += page.RDPSupportCreateFailed_Func;
            custSdkParam.RDPSupportConnected += page.RDPSupportConnected_Func;
            custSdkParam.RDPSupportRejected += page.RDPSupportRejected_Func;
            custSdkParam.RDPSupportDisconnected += page.RDPSupportDisconnected_Func;

            custSdkParam.PhoneSupportRequested += page.PhoneSupportRequested_Func;
            custSdkParam.RDPSupportRequested += page.RDPSupportRequested_Func;

            // When more than one CheckAllowInto handler is attached, invoking the event returns
            // only the last handler's result.
            CheckAllowIntoEvent += page.CheckAllowInto;
            NotAllowIntoEvent += page.NotAllowIntoEvent;
            ChatMessageReceived += page.ChatMessageReceived_Func;
            //SDK配置参数
            custSdkParam.SdkIp = StaticData.CfgInfo.SdkIp;
            custSdkParam.SdkPort = Convert.ToInt32(StaticData.CfgInfo.SdkPort);

            //构造路由参数
            RouteData = Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                uid = StaticData.LoginUser.Id,
                uname = StaticData.LoginUser.Name
            });

            // On failure, the string returned through the out parameter becomes the exception
            // message.
            if (!_custSdk.CreateSDK(custSdkParam, out binPath))
            {
                throw new Exception(binPath);
            }
        }

        #region 会话请求========================================================
        /// <summary>
        /// 创建用户请求
        /// </summary>
        public static void CreateServiceRequest()
        {
            // The check and rejection handlers are attached together in CreateSDK, so when the
            // check exists the rejection handler does too. With no page attached, the request goes
            // straight to the SDK.
            if (CheckAllowIntoEvent != null)
            {
                if (!CheckAllowIntoEvent())
                {
                    NotAllowIntoEvent();
                    return;
                }
            }
            // The logged-in user's id identifies the requester. Queue and connect outcomes arrive
            // later through the page handlers attached in CreateSDK.
            _custSdk.CreateServiceRequest(StaticData.LoginUser.Id);
        }
        /// <summary>
        /// 取消排队
        /// </summary>
        public static void CancelServiceQueuing()
        {
            // Like the other pass-through methods, this throws NullReferenceException if CreateSDK
            // has not run.
            _custSdk.CancelServiceQueuing();
        }
        /// <summary>
        /// 结束会话
        /// </summary>
        public static void DropServiceRequest()
        {
            _custSdk.DropServiceRequest();
        }
        /// <summary>
        /// 请求语音通话(联系客服电话)
        /// </summary>
        public static void RequestPhoneSupport()
        {
            _custSdk.RequestPhoneSupport(PhoneNumber);
            LoggerBiz.WriteLoggerApi("语音通话【发起】");
        }
        /// <summary>
        /// 请求远程协助
        /// </summary>
        public static void RequestRDPSupport()
        {
            _custSdk.RequestRDPSupport();
            LoggerBiz.WriteLoggerApi("远程协助【发起】");
        }
        /// <summary>
        /// 取消远程协助
        /// </summary>
        public static void CancelRDPSupport()
        {
            _custSdk.CancelRDPSupport();
        }
        #endregion

        #region 消息发送========================================================
        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="message"></param>
        private static void SendChatMessage(string message)
        {
            _custSdk.SendChatMessage(message);
        }
        /// <summary>
        /// 发送消息消息SDK内部调用
        /// </summary>
        /// <param name="message"></param>
        public static void SendChatMessageEx(string message)
        {
            _custSdk.SendChatMessageEx(message);
        }
        /// <summary>
        /// 发送评价内容
        /// </summary>
        /// <param name="sendModel"></param>
        /// <param name="flag"></param>
        public static void SendChatMessage(SendContentModel sendModel, bool flag)
        {
            if (flag)
            {
                StringBuilder sb = new StringBuilder();
                string tempMsg = sendModel.MsgContent;
                // The message is cut character by character. A chunk is sent once its UTF-8 size
                // passes 10240 bytes or the last character is reached, so a chunk can exceed the
                // limit by one character. For 20000 ASCII characters, the first chunk holds 10241
                // and the second holds 9759. Each chunk reuses sendModel with only MsgContent
                // replaced, and empty content sends nothing.
                for (int i = 0; i < tempMsg.Length; i++)
                {
                    sb.Append(tempMsg[i]);
                    if ((System.Text.Encoding.UTF8.GetBytes(sb.ToString())).Length > 1024 * 10 || i == tempMsg.Length - 1)
                    {
                        sendModel.MsgContent = sb.ToString();
                        _custSdk.SendChatMessage(CommonTools.SerializeObjectJsonTo(sendModel));
                        sb = new StringBuilder();
                    }
                }
            }
            else
            {
                // Runs on a started task, so the caller returns before the robot answers. That
                // task changes sendModel, so the caller should not reuse the model afterwards.
                Task.Factory.StartNew(() =>
                {
                    // 发起机器人请求
                    var robotBiz = new AccountBiz();
                    var requestModel = new AliRobotRequestParam();
                    // The question text is read before MsgContent is cleared below, so these lines
                    // must stay in this order.
                    requestModel.Text = sendModel.MsgContent;
                    requestModel.SenderId = StaticData.LoginUser.Id;
                    requestModel.SessionId = SessionId;

                    ChatResponse result = null;
                    // The model is reused for the reply: it becomes a Chat message with empty
                    // content. The content stays empty if the robot call fails or returns no
                    // messages.
                    sendModel.MsgContent = string.Empty;
                    sendModel.SendContentType = SendContentType.Chat;
                    var robotRes = robotBiz.RobotRequestInfo(requestModel);
                    if (robotRes.Success && robotRes.Result != null)
                    {
                        result = robotRes.Result;
                        // The returned session id is kept so the next robot request continues the
                        // same conversation.
                        SessionId = result.SessionId;
                        // Only the first reply message's ViewContent is shown; the full result is
                        // passed along in the event arguments.
                        sendModel.MsgContent = result.Messages != null && result.Messages.Count > 0 ? result.Messages[0].ViewContent : string.Empty;
                    }

                    // 调用机器人回复消息
                    MyChatMessageEventArgs args = new MyChatMessageEventArgs("", CommonTools.SerializeObjectJsonTo(sendModel), result);
                    // Raised inside the started task rather than on the caller's thread, with a
                    // null sender. It throws if CreateSDK never attached a handler.
                    ChatMessageReceived.Invoke(null, args);
                });
            }
        }
        #endregion
        /// <summary>
        /// 关闭消息通道
        /// </summary>
        public static void CloseMsgConnection()
        {
            _custSdk.QuitServiceRequest();
        }
        /// <summary>
        /// 释放SDK资源
        /// </summary>
        /// <param name="flag"></param>
        public static void Dispose(bool flag)
        {
            _custSdk.Dispose(flag);
        }
        /// <summary>
        /// 获取版本号
        /// </summary>
        public static void GetVersion()
        {
            _custSdk.GetVersion();
        }
        /// <summary>
        /// 一键直连登录
        /// </summary>
        /// <param name="userName"></param>
        public static void CustLogin(string userName)
        {
            _custSdk.CustLogin(userName);
        }
        /// <summary>
        /// 一键直连退出登录
        /// </summary>
        public static void CustLogout()
        {
            _custSdk.CustLogout();
        }
        /// <summary>
        /// 回应语音通话(true|false)
        /// </summary>
        /// <param name="flag"></param>
        public static void ResponsePhoneSupport(bool flag)
        {
            _custSdk.ResponsePhoneSupport(flag, PhoneNumber);
            LoggerBiz.WriteLoggerApi("语音通话【" + (flag ? "接受" : "拒绝") + "】");
        }
        /// <summary>
        /// 回应语音通话(true)电话号码为空
        /// </summary>
        public static void ResponsePhoneNullSupport()
        {
            // Accepts the call with an empty number and, unlike ResponsePhoneSupport, writes no
            // log entry.
            _custSdk.ResponsePhoneSupport(true, string.Empty);
        }
        /// <summary>
        /// 关闭语音通话
        /// </summary>
        public static void ClosePhoneSupport()
        {
            _custSdk.ClosePhoneSupport();
        }
        /// <summary>
        /// 回应远程协助(true|false)
        /// </summary>
        /// <param name="flag"></param>
        public static void ResponseRdpSupport(bool flag)
        {
            _custSdk.ResponseRdpSupport(flag);
            LoggerBiz.WriteLoggerApi("远程协助【" + (flag ? "接受" : "拒绝") + "】");
        }
        /// <summary>
        /// 关闭远程协助
        /// </summary>
        public static void CloseRdpSupport()
        {
            _custSdk.CloseRdpSupport();
        }
        #region 内部调用
        /// <summary>
        /// 创建服务请求
        /// </summary>
        public static void CreateServiceRequestEx()
        {
        }
        public static void DropServiceRequestEx()
        {
            // Drops only when the SDK reports a current service request, so this can be called
            // when no session exists.
            object _serviceRequest = _custSdk.ServiceRequest;
            if (_serviceRequest != null)
            {
                _custSdk.DropServiceRequest();
            }
        }
        /// <summary>
        /// 请求远程服务
        /// </summary>
        public static void RequestRDPSupportEx()
        {
        }
        public static void RequestPhoneSupportEx()
        {
        }
        #endregion
    }
}
