namespace CYSAVEX.MelvoTor.Model.Rdp
{
    /// <summary>
    /// 创建主控端参数基类
    /// </summary>
    public abstract class CreateRemoteBaseParam
    {
        /// <summary>
        /// 主控端版本
        /// </summary>
        public abstract string RdpVision { get; }
        /// <summary>
        /// 是否写日志
        /// </summary>
        public bool WriteLog { get; set; } = false;
    }
}
