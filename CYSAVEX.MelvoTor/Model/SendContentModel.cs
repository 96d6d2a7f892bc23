using System;

namespace CYSAVEX.MelvoTor.Model
{
    /// <summary>
    /// 发送标准模型
    /// </summary>
    [Serializable]
    public class SendContentModel
    {
        /// <summary>
        /// 发送类型，默认会话消息
        /// </summary>
        public SendContentType SendContentType { get; set; } = SendContentType.Chat;

        /// <summary>
        /// 发送模型初始化
        /// </summary>
        /// <param name="msgContent">发送内容</param>
        /// <param name="sendContentType">发送内容类型</param>
        public SendContentModel(string msgContent, SendContentType sendContentType = SendContentType.Chat)
        {
            // The constructor argument overrides the property initializer, which only matters if
            // the type is built without this constructor.
            SendContentType = sendContentType;
            // MsgTitle and SessionId are not set here and stay null until assigned.
            MsgContent = msgContent;
        }

        /// <summary>
        /// 消息标题
        /// </summary>
        public string MsgTitle { get; set; }
        /// <summary>
        /// 消息内容
        /// </summary>
        public string MsgContent { get; set; }
        /// <summary>
        /// 会话ID
        /// </summary>
        public string SessionId { get; set; }
    }
}
