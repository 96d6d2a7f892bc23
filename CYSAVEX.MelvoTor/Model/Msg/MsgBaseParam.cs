namespace CYSAVEX.MelvoTor.Model.Msg
{
    /// <summary>
    /// 消息参数基类
    /// </summary>
    public abstract class MsgBaseParam
    {
        /// <summary>
        /// 消息组件版本
        /// </summary>
        public abstract string MsgVision { get; }
    }
}
