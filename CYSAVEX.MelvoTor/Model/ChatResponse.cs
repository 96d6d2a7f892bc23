using System;
using System.Collections.Generic;

namespace CYSAVEX.MelvoTor.Model
{
    /// <summary>
    /// 客服返回体
    /// </summary>
    public class ChatResponse
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public string RequestId { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public string Tag { get; set; }
        /// <summary>
        /// 消息ID
        /// </summary>
        public string MessageId { get; set; }
        /// <summary>
        /// 会话ID
        /// </summary>
        public string SessionId { get; set; }
        /// <summary>
        /// 消息数组
        /// </summary>
        public List<Chat_Message> Messages { get; set; }
    }

    /// <summary>
    /// 消息数组
    /// </summary>
    public class Chat_Message
    {
        /// <summary>
        /// 视图内容
        /// </summary>
        public string ViewContent
        {
            get
            {
                // Type null throws here; the comparison ignores case, so "Text" and "TEXT" both
                // match.
                switch (Type.ToLower())
                {
                    case "text": return (Text == null ? string.Empty : Text.Content);
                    // Knowledge messages show only the Summary, not the full Content.
                    case "knowledge": return (Knowledge == null ? string.Empty : Knowledge.Summary);
                    default:
                        // Unknown types, including recommendation-only messages, show as empty
                        // text.
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 文本
        /// </summary>
        public Chat_Text Text { get; set; }
        /// <summary>
        /// 知识
        /// </summary>
        public Chat_Knowledge Knowledge { get; set; }
        /// <summary>
        /// 推荐
        /// </summary>
        public List<Chat_Recommend> Recommends { get; set; }
    }

    /// <summary>
    /// 文本类
    /// </summary>
    public class Chat_Text
    {
        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 用户自定义类型
        /// </summary>
        public string AnswerSource { get; set; }
    }

    /// <summary>
    /// 知识类
    /// </summary>
    public class Chat_Knowledge
    {
        /// <summary>
        /// 魔方ID
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 主要内容
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 简要
        /// </summary>
        public string Summary { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 用户自定义类型
        /// </summary>
        public string AnswerSource { get; set; }
    }

    /// <summary>
    /// 推荐
    /// </summary>
    public class Chat_Recommend
    {
        /// <summary>
        /// 知识ID
        /// </summary>
        public string KnowledgeId { get; set; }
        /// <summary>
        /// 主要内容
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 用户自定义类型
        /// </summary>
        public string AnswerSource { get; set; }
    }
}
