namespace CYSAVEX.MelvoTor.Model.Rdp
{
    /// <summary>
    /// 创建被控端参数基类
    /// </summary>
    public abstract class CreateClientBaseParam
    {
        /// <summary>
        /// 被控端版本
        /// </summary>
        public abstract string RdpVision { get; }
        /// <summary>
        /// 是否写日志
        /// </summary>
        public bool WriteLog { get; set; } = false;
    }
}
