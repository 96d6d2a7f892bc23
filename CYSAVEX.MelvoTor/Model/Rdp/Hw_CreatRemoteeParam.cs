using System;

namespace CYSAVEX.MelvoTor.Model.Rdp
{
    /// <summary>
    /// 华为主控端创建参数
    /// </summary>
    public class Hw_CreatRemoteeParam: CreateRemoteBaseParam
    {
        /// <summary>
        /// 主控端版本
        /// </summary>
        public override string RdpVision { get { return "华为主控端V1.0"; } }

        /// <summary>
        /// SDK服务器地址
        /// </summary>
        public string SdkIp { get; set; }
        /// <summary>
        /// SDK服务端口
        /// </summary>
        public string SdkPort { get; set; }
        /// <summary>
        /// SDK服务端是否采用https
        /// </summary>
        public bool SdkUseHttps { get; set; }
        /// <summary>
        /// SDK服务端坐席电话
        /// </summary>
        public string SdkPhoneNum { get; set; }
        /// <summary>
        /// SDK服务端坐席工号
        /// </summary>
        public string SdkAgentID { get; set; }
        /// <summary>
        /// SDK服务端坐席密码
        /// </summary>
        public string SdkAgentPwd { get; set; }
        /// <summary>
        /// SDK服务端登陆后台Url
        /// </summary>
        public string SdkUrlLogin { get; set; }
        /// <summary>
        /// SDK服务端登出后台Url
        /// </summary>
        public string SdkUrlLogout { get; set; }
        /// <summary>
        /// SDK服务端刷新Url
        /// </summary>
        public string SdkUrlRefresh { get; set; }
        /// <summary>
        /// SDK服务端IVR外呼Url
        /// </summary>
        public string SdkUrlVoiceCall { get; set; }
        /// <summary>
        /// SDK服务端挂机Url
        /// </summary>
        public string SdkUrlDropCall { get; set; }
        /// <summary>
        /// SDK服务端向某路服务申请远程或音频的key值
        /// </summary>
        public string SdkAppKey { get; set; }
        /// <summary>
        /// SDK服务端向某路服务申请远程或音频的Secret
        /// </summary>
        public string SdkAppSecret { get; set; }
        /// <summary>
        /// SDK服务端连接指定Url的时的帐号
        /// </summary>
        public string SdkUserName { get; set; }
        /// <summary>
        /// SDK服务端连接指定Url的时的密码
        /// </summary>
        public string SdkUserPwd { get; set; }

        /// <summary>
        /// SDK服务端判断座席是否空闲
        /// </summary>
        public EventHandler<EventArgs> ES_AgentStateChanged { get; set; }
        /// <summary>
        /// SDK服务端接收到文本消息
        /// </summary>
        public EventHandler<EventArgs> ES_ChatMessageReceived { get; set; }
        /// <summary>
        /// SDK服务端接收到文件消息
        /// </summary>
        public EventHandler<EventArgs> ES_ChatMessageReceivedEx { get; set; }
        /// <summary>
        /// SDK服务端接收到语音服务请求事件
        /// </summary>
        public EventHandler<EventArgs> ES_PhoneRequest { get; set; }
        /// <summary>
        /// SDK服务端远程协助未建立时退出触发事件
        /// </summary>
        public EventHandler<EventArgs> ES_RDPCancel { get; set; }
        /// <summary>
        /// SDK服务端远程协助模块建立连接，连接成功事件
        /// </summary>
        public EventHandler<EventArgs> ES_RDPDisconnected { get; set; }
        /// <summary>
        /// SDK服务端远程协助模块开始录制事件
        /// </summary>
        public EventHandler<EventArgs> ES_RDPRecordStart { get; set; }
        /// <summary>
        /// SDK服务端接收到远程服务请求事件
        /// </summary>
        public EventHandler<EventArgs> ES_RDPRequest { get; set; }
        /// <summary>
        /// SDK服务端远程协助模块建立连接，服务请求建立成功事件
        /// </summary>
        public EventHandler<EventArgs> ES_ServiceRequestConnected { get; set; }
        /// <summary>
        /// SDK服务端远程协助模块建立连接，服务请求结束通知事件
        /// </summary>
        public EventHandler<EventArgs> ES_ServiceRequestDisconnected { get; set; }
        /// <summary>
        /// SDK服务端远程协助模块建立连接，座席收到转人工服务振铃事件
        /// </summary>
        public EventHandler<EventArgs> ES_ServiceRequestRinging { get; set; }
    }
}
