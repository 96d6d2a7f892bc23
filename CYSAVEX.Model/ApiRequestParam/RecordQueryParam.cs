using System;

namespace CYSAVEX.Model.ApiRequestParam
{
    /// <summary>
    /// 历史记录查询参数
    /// </summary>
    [Serializable]
    public class RecordQueryParam : BaseModel
    {
        /// <summary>
        /// 坐席昵称
        /// </summary>
        public string SeatNickName { get; set; }

        /// <summary>
        /// The nullable times below stay null when no bound is chosen, rather than
        /// DateTime.MinValue.
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 起始时间
        /// </summary>
        public DateTime? BeginTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndTime { get; set; }
    }
}
