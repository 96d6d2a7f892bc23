using System;
using System.Drawing;

namespace CYSAVEX.MelvoTor.Model.Rdp
{
    /// <summary>
    /// 向日葵主控端创建参数
    /// </summary>
    public class SRC_CreateRemoteParam: CreateRemoteBaseParam
    {
        /// <summary>
        /// 主控端版本
        /// </summary>
        public override string RdpVision { get { return "向日葵主控端V1.0"; } }

        /// <summary>
        /// 显示在通知区域的图标
        /// </summary>
        public Icon icon { get; set; } = null;
        /// <summary>
        /// 被控端的名称
        /// </summary>
        public string custName { get; set; } = "客户";
        /// <summary>
        /// 被控端的ID
        /// </summary>
        public string custId { get; set; }
        /// <summary>
        /// 被控端的地址
        /// </summary>
        public string pstrAddress { get; set; }
        /// <summary>
        /// 被控端的连接Code 
        /// </summary>
        public string pstrSession { get; set; }
        /// <summary>
        /// 当主控端客户端初始化完成后
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLREMOTE_ONINIT { get; set; }
        /// <summary>
        /// 当创建主控端客户端失败后
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLREMOTE_ONCONNECTFAIL { get; set; }
        /// <summary>
        /// 当主控端客户端窗口初始化完成后
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLREMOTESESSION_ONCREATE { get; set; }
        /// <summary>
        /// 当创建主控端客户端窗口失败后
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLREMOTESESSION_ONCREATEFAIL { get; set; }
        /// <summary>
        /// 当主控端登陆的被控端连接完成后
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLREMOTE_ONCONNECT { get; set; }
        /// <summary>
        /// 当主控端登陆的被控端断开连接后
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLREMOTE_ONDISCONNECT { get; set; }
        /// <summary>
        /// 当主控端客户端窗口被关闭后
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLREMOTESESSION_ONDESTROY { get; set; }
        /// <summary>
        /// 当关闭主控端客户端窗口失败后
        /// </summary>
        public EventHandler<SRC_EventArgs> ES_SLREMOTESESSION_ONDESTROYFAIL { get; set; }
    }
}
