namespace CYSAVEX.MelvoTor.Model.GY
{
    /// <summary>
    /// 客户信息
    /// </summary>
    public class ClientInfo
    {
        /// <summary>
        /// guid
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreateDate { get; set; }
        /// <summary>
        /// 帐套ID
        /// </summary>
        public string AccountId { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        public string Nickname { get; set; }
        /// <summary>
        /// 姓名拼音
        /// </summary>
        public string NameSpell { get; set; }
        /// <summary>
        /// 手机号码
        /// </summary>
        public string Phone { get; set; }
        /// <summary>
        /// 主题标签
        /// </summary>
        public string Tag { get; set; }
        /// <summary>
        /// 客户状态
        /// </summary>
        public int State { get; set; }
    }
}
