namespace CYSAVEX.MelvoTor.Model.Msg
{
    /// <summary>
	/// 通知信息－标准模型
    /// </summary>
    public sealed class MsgStandardModel
    {
        /// <summary>
        /// 发送人ID（客户ID/坐席ID）
        /// </summary>
        public string Sender { get; set; }
        /// <summary>
        /// 发送人昵称
        /// </summary>
        public string SenderName { get; set; }
        /// <summary>
        /// 接收人ID（客户ID/坐席ID）
        /// </summary>
        public string Receiver { get; set; }
        /// <summary>
        /// 接收人昵称
        /// </summary>
        public string ReceiverName { get; set; }

        /// <summary>
        /// 发送内容
        /// </summary>
        public string SendJsonContent { get; set; }
        /// <summary>
        /// 通知类型
        /// </summary>
        public NotifyMsgType NotifyType { get; set; } = NotifyMsgType.ChatMsg;
    }
}
