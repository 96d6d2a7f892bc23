using CYSAVEX.Common.Api;

namespace CYSAVEX.MelvoTor.Model.GY
{
    /// <summary>
    /// 转接座席传参
    /// </summary>
    public class TransferAgentReq : SignParam
    {
        /// <summary>
        /// 转接客户ID
        /// </summary>
        public string ClientUserId { get; set; }
        /// <summary>
        /// 转接目的坐席ID
        /// </summary>
        public string SeatId { get; set; }
    }
}
