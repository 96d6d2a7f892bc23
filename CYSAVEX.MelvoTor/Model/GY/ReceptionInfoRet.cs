using System.Collections.Generic;

namespace CYSAVEX.MelvoTor.Model.GY
{
    /// <summary>
    /// 管家婆接待信息
    /// </summary>
    public class ReceptionInfoRet
    {
        /// <summary>
        /// 接待客户
        /// </summary>
        public ClientInfo UserInfo { get; set; }
        /// <summary>
        /// 是否满足扣费条件
        /// </summary>
        public bool ExpenseResult { get; set; }
        /// <summary>
        /// 客户历史来往信息
        /// </summary>
        public List<object> ServiceRecords { get; set; }
    }
}
