using System;

namespace CYSAVEX.MelvoTor.Model
{
    /// <summary>
    /// 发送远程数据参数
    /// </summary>
    [Serializable]
    public class SendRDModel
    {
        /// <summary>
        /// 远程数据参数初始化
        /// </summary>
        /// <param name="rdAddress">远程地址</param>
        /// <param name="clientSession">远程工作间</param>
        public SendRDModel(string rdAddress = "", string clientSession = "")
        {
            // Both values default to empty strings rather than null when omitted.
            RdAddress = rdAddress;
            ClientSession = clientSession;
        }

        /// <summary>
        /// 远程地址
        /// </summary>
        public string RdAddress { get; set; }
        /// <summary>
        /// 远程工作间
        /// </summary>
        public string ClientSession { get; set; }
    }
}
