namespace CYSAVEX.Client.MyPage
{
    /// <summary>
    /// 连接状态枚举
    /// </summary>
    enum ConnectState
    {
        /// <summary>
        /// 准备拨号
        /// </summary>
        Ready,
        /// <summary>
        /// 排队中
        /// </summary>
        Queuing,
        /// <summary>
        /// 已建立连接通话中
        /// </summary>
        Connected,
        /// <summary>
        /// 已挂断
        /// </summary>
        Disconnected,
        /// <summary>
        /// 已取消
        /// </summary>
        Cancelled,
        /// <summary>
        /// 连接失败。
        /// </summary>
        Failed,
        /// <summary>
        /// 排队超时。
        /// </summary>
        QueueTimeout
    }
}
