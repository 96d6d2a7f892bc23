using System;

namespace CYSAVEX.MelvoTor.Model.GY
{
    /// <summary>
    /// 管家婆座席端to客户端参数
    /// </summary>
    public class GyAgentCreateParam: AgentCreateBaseParam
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
        /// 获取接待信息失败
        /// </summary>
        public EventHandler ServiceReceptionFailed { get; set; }

        /// <summary>
        /// 服务申请连接成功
        /// </summary>
        public EventHandler ServiceRequestConnected { get; set; }

        /// <summary>
        /// 与客服服务器连接断开
        /// </summary>
        public EventHandler ServiceRequestDisconnected { get; set; }

        /// <summary>
        /// 服务申请正在请求连接
        /// </summary>
        public EventHandler ServiceRequestRinging { get; set; }

        /// <summary>
        /// 文本消息发送成功
        /// </summary>
        public EventHandler ChatMessageSendSucc { get; set; }

        /// <summary>
        /// 收到客服发来的文本信息
        /// </summary>
        public EventHandler<MyChatMessageEventArgs> ChatMessageReceived { get; set; }

        /// <summary>
        /// 房间被请求进入，询问座席是否接受
        /// </summary>
        public EventHandler<DataEventArgs> PhoneRequest { get; set; }

        /// <summary>
        /// 语音协助创建成功
        /// </summary>
        public EventHandler PhoneSupportCreateSucc { get; set; }

        /// <summary>
        /// 语音协助创建失败
        /// </summary>
        public EventHandler<ErrorEventArgs> PhoneSupportCreateFailed { get; set; }

        /// <summary>
        /// SDK服务端接收到远程服务请求事件
        /// </summary>
        public EventHandler<DataEventArgs> RDPRequest { get; set; }

        /// <summary>
        /// 远程协助创建成功
        /// </summary>
        public EventHandler RDPSupportCreateSucc { get; set; }

        /// <summary>
        /// 远程协助创建失败
        /// </summary>
        public EventHandler RDPSupportCreateFailed { get; set; }

        /// <summary>
        /// 监听失效
        /// </summary>
        public EventHandler PhoneSupportNull { get; set; }

        /// <summary>
        /// 语音协助接受成功
        /// </summary>
        public EventHandler<DataEventArgs> PhoneSupportAccepted { get; set; }

        /// <summary>
        /// 语音协助拒绝
        /// </summary>
        public EventHandler PhoneSupportRejected { get; set; }

        /// <summary>
        /// 语音协助断开
        /// </summary>
        public EventHandler PhoneSupportClosed { get; set; }

        /// <summary>
        /// 远程协助接受成功
        /// </summary>
        public EventHandler<DataEventArgs> RDPSupportAccepted { get; set; }

        /// <summary>
        /// 远程协助拒绝
        /// </summary>
        public EventHandler RDPSupportRejected { get; set; }

        /// <summary>
        /// 远程协助断开
        /// </summary>
        public EventHandler RDPSupportClosed { get; set; }
    }
}
