using CYSAVEX.MelvoTor.Model;
using System;

namespace CYSAVEX.MelvoTor.Model.Msg
{
    /// <summary>
    /// 管家婆云消息参数
    /// </summary>
    public class Mibenia_MsgParam : MsgBaseParam
    {
        /// <summary>
        /// 消息组件版本
        /// </summary>
        public override string MsgVision
        {
            get
            {
                // Fixed label that identifies this message component version; it does not depend
                // on MsgHost or MsgPort.
                return "管家婆云消息服务V1.0";
            }
        }
        /// <summary>
        /// 服务器地址
        /// </summary>
        public string MsgHost { get; set; }

        /// <summary>
        /// 服务端口
        /// </summary>
        public int MsgPort { get; set; }

        /// <summary>
        /// 数据通知
        /// </summary>
        public EventHandler<NotifyEventArgs> ES_MSG_NOTIFICATION { get; set; }

        /// <summary>
        /// 主动退出
        /// </summary>
        public EventHandler<EventArgs> ES_MSG_QUIT { get; set; }
    }
}
