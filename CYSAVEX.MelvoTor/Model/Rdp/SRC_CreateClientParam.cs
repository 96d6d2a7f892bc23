using System;

namespace CYSAVEX.MelvoTor.Model.Rdp
{
    /// <summary>
    /// 向日葵被控端创建参数
    /// </summary>
    public class SRC_CreateClientParam: CreateClientBaseParam
    {
        /// <summary>
        /// 被控端版本
        /// </summary>
        public override string RdpVision { get { return "向日葵被控端V1.0"; } }

        /// <summary>
        /// 当立即向被控端服务器连接完成后， 网络连接建立后Windows窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLCLIENT_ONCONNECT { get; set; }
        /// <summary>
        /// 当立即向被控端服务器连接失败后， 网络连接建立失败后Windows窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLCLIENT_ONCONNECTFAIL { get; set; }
        /// <summary>
        /// 当与控制端服务器失去连接后Windows窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLCLIENT_ONDISCONNECT { get; set; }
        /// <summary>
        /// 当登录验证完成后Windows 窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLCLIENT_ONLOGIN { get; set; }
        /// <summary>
        /// 当登录验证失败后Windows 窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLCLIENT_ONLOGINFAIL { get; set; }
        /// <summary>
        /// 当被控制端向控制端创建会话完成后， 会话被建立后Windows窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLSESSION_ONCREATE { get; set; }
        /// <summary>
        /// 当被控制端向控制端创建会话失败后， 会话建立失败后Windows窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLSESSION_ONCREATEFAIL { get; set; }
        /// <summary>
        /// 当控制端关闭被控制端会话完成后， 会话被关闭后Windows窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLSESSION_ONDESTROY { get; set; }
        /// <summary>
        /// 当控制端关闭被控制端会话失败后， 会话关闭失败后Windows窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLSESSION_ONDESTROYFAIL { get; set; }
        /// <summary>
        /// 当建立好会话的连接窗口显示消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLSESSION_ONCONNECTED { get; set; }
        /// <summary>
        /// 当会话的连接窗口关闭后消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLSESSION_ONDISCONNECTED { get; set; }
        /// <summary>
        /// 当被控制端向控制端创建思路会话完成后， 思路会话被建立后Windows窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLDATASESSION_ONCREATE { get; set; }
        /// <summary>
        /// 当被控制端向控制端创建思路会话失败后， 思路会话建立失败后Windows窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLDATASESSION_ONCREATEFAIL { get; set; }
        /// <summary>
        /// 当控制端关闭被控制端思路会话完成后， 思路会话被关闭后Windows窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLDATASESSION_ONDESTROY { get; set; }
        /// <summary>
        /// 当控制端关闭被控制端思路会话失败后， 思路会话关闭失败后Windows窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLDATASESSION_ONDESTROYFAIL { get; set; }
        /// <summary>
        /// 当建立好思路会话的连接窗口显示消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLDATASESSION_ONCONNECTED { get; set; }
        /// <summary>
        /// 当思路会话的连接窗口关闭后消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLDATASESSION_ONDISCONNECTED { get; set; }
        /// <summary>
        /// 当被控制端向控制端创建语音会话完成后， 语音会话被建立后Windows窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLSOUNDSESSION_ONCREATE { get; set; }
        /// <summary>
        /// 当被控制端向控制端创建语音会话失败后， 语音会话建立失败后Windows窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLSOUNDSESSION_ONCREATEFAIL { get; set; }
        /// <summary>
        /// 当控制端关闭被控制端语音会话完成后， 语音会话被关闭后Windows窗口消息
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLSOUNDSESSION_ONDESTROY { get; set; }
        /// <summary>
        /// 当控制端关闭被控制端语音会话失败后， 语音会话关闭失败后Windows窗口消
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLSOUNDSESSION_ONDESTROYFAIL { get; set; }
    }
}
