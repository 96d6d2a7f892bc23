using System;

namespace CYSAVEX.MelvoTor.Model.GY
{
    /// <summary>
    /// 管家婆客户端to座席端-参数
    /// </summary>
    public class GyCustomerCreateParam: CustomerCreateBaseParam
    {
        /// <summary>
        /// 服务器地址
        /// </summary>
        public string SdkIp { get; set; }

        /// <summary>
        /// 服务端口
        /// </summary>
        public int SdkPort { get; set; }

        /// <summary>
        /// 用户登录成功
        /// </summary>
        public EventHandler UserLoggedIn { get; set; }

        /// <summary>
        /// 用户已退出
        /// </summary>
        public EventHandler UserLoggedOut { get; set; }

        /// <summary>
        /// 用户登录失败
        /// </summary>
        public EventHandler<ErrorEventArgs> UserLogindFailed { get; set; }

        /// <summary>
        /// 服务请求创建成功( IServiceRequestEvent )
        /// </summary>
        public EventHandler ServiceRequestCreateSucc { get; set; }

        /// <summary>
        /// 服务请求无可用坐席
        /// </summary>
        public EventHandler ServiceRequestNoSeats { get; set; }

        /// <summary>
        /// 服务请求创建失败
        /// </summary>
        public EventHandler ServiceRequestCreateFailed { get; set; }

        /// <summary>
        /// 服务请求排队中
        /// </summary>
        public EventHandler ServiceRequestQueuing { get; set; }

        /// <summary>
        /// 服务请求已取消
        /// </summary>
        public EventHandler ServiceRequestCancelled { get; set; }

        /// <summary>
        /// 服务请求转接中
        /// </summary>
        public EventHandler ServiceRequestTransfer { get; set; }

        /// <summary>
        /// 服务申请连接成功
        /// </summary>
        public EventHandler ServiceRequestConnected { get; set; }

        /// <summary>
        /// 服务申请已拒绝
        /// </summary>
        public EventHandler ServiceRequestRejected { get; set; }

        /// <summary>
        /// 服务申请已结束
        /// </summary>
        public EventHandler ServiceRequestEnd { get; set; }

        /// <summary>
        /// 与客服服务器连接断开
        /// </summary>
        public EventHandler ServiceRequestDisconnected { get; set; }

        /// <summary>
        /// 文本消息发送成功
        /// </summary>
        public EventHandler ChatMessageSendSucc { get; set; }

        /// <summary>
        /// 收到座席回复的文本信息（第二个参数是消息序号）
        /// </summary>
        public EventHandler<MyChatMessageEventArgs> ChatMessageReceived { get; set; }

        /// <summary>
        /// 语音服务请求失败
        /// </summary>
        public EventHandler<DataEventArgs> PhoneSupportCreateFailed { get; set; }

        /// <summary>
        /// 语音协助已连接
        /// </summary>
        public EventHandler PhoneSupportConnected { get; set; }

        /// <summary>
        /// 语音协助已拒绝
        /// </summary>
        public EventHandler PhoneSupportRejected { get; set; }

        /// <summary>
        /// 语音协助断开连接
        /// </summary>
        public EventHandler PhoneSupportDisconnected { get; set; }

        /// <summary>
        /// 远程请求失败
        /// </summary>
        public EventHandler<DataEventArgs> RDPSupportCreateFailed { get; set; }

        /// <summary>
        /// 远程协助已连接
        /// </summary>
        public EventHandler RDPSupportConnected { get; set; }

        /// <summary>
        /// 远程协助已拒绝
        /// </summary>
        public EventHandler RDPSupportRejected { get; set; }

        /// <summary>
        /// 远程协助断开连接
        /// </summary>
        public EventHandler RDPSupportDisconnected { get; set; }

        /// <summary>
        /// 语音请求
        /// </summary>
        public EventHandler PhoneSupportRequested { get; set; }

        /// <summary>
        /// 远程请求
        /// </summary>
        public EventHandler RDPSupportRequested { get; set; }
    }
}
