using CYSAVEX.Common.Api;

namespace CYSAVEX.Model.ApiRequestParam
{
    /// <summary>
    /// 更改评分参数类
    /// </summary>
    public class AlterScoreParam : SignParam
    {
        /// <summary>
        /// 服务记录主键
        /// </summary>
        public string ServeRecordId { get; set; }

        /// <summary>
        /// 评分
        /// </summary>
        public int Score { get; set; }
    }
}
