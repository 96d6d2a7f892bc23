using CYSAVEX.Common.Api;


namespace CYSAVEX.Model.ApiRequestParam
{
    /// <summary>
    /// Unlike most request types here, no field has a default, so unset fields stay null.
    /// </summary>
    public class AliRobotRequestParam : SignParam
    {
        /// <summary>
        /// 消息的文本
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 语料id
        /// </summary>
        public string SenderId { get; set; }

        /// <summary>
        /// 会话id
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// 知识库Id
        /// </summary>
        public string KnowledgeId { get; set; }

        /// <summary>
        /// 验证码
        /// </summary>
        public string Tag { get; set; }
    }
}
