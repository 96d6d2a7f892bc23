using System.Collections.Generic;

namespace CYSAVEX.MelvoTor.Model.GY
{
    /// <summary>
    /// 管家婆转接基本信息
    /// </summary>
    public class TransferInfoRet
    {
        /// <summary>
        /// 公司ID
        /// </summary>
        public string CompanyId { get; set; }
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// 公司简称
        /// </summary>
        public string CompanyNickame { get; set; }
        /// <summary>
        /// 用户组
        /// </summary>
        public string GroupId { get; set; }
        /// <summary>
        /// 转接坐席信息
        /// </summary>
        public List<TransferSeatInfo> SeatInfos { get; set; }

        /// <summary>
        /// 转接信息
        /// </summary>
        public class TransferSeatInfo
        {
            /// <summary>
            /// 转接座席ID
            /// </summary>
            public string SeatId { get; set; }
            /// <summary>
            /// 转接坐席名称
            /// </summary>
            public string SeatName { get; set; }
        }
    }
}
