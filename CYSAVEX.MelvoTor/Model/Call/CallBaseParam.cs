namespace CYSAVEX.MelvoTor.Model.Call
{
    /// <summary>
    /// 呼叫参数基类
    /// </summary>
    public abstract class CallBaseParam
    {
        /// <summary>
        /// 呼叫组件版本
        /// </summary>
        public abstract string CallVision { get; }
    }
}
