/*
 * Wraps the MVVM Light default messenger. A handler registered with a token receives every object
 * later sent with that same token. Messages are not stored, so a handler registered after a send
 * misses it. MessageEntity pairs a kind, such as a MessageType value, with its payload.
 */
using System;
using GalaSoft.MvvmLight.Messaging;

namespace CYSAVEX.Common.Messager
{
    /// <summary>
    /// 界面间消息：按令牌投递到注册了该令牌的接收者
    /// </summary>
    public static class MessageManager
    {
        public static void InitMessage(object recipient, string token, Action<object> handler)
        {
            Messenger.Default.Register<object>(recipient, token, handler);
        }

        public static void SendMessage(object message, string token)
        {
            Messenger.Default.Send<object>(message, token);
        }
    }

    public class MessageEntity<T>
    {
        public T MessageType { get; set; }

        public object Message { get; set; }
    }

    public enum MessageType
    {
        /// <summary>
        /// 关闭客户端
        /// </summary>
        CloseClient,

        /// <summary>
        /// 点击机器人推荐问题
        /// </summary>
        ClickRecommendMsg,

        /// <summary>
        /// 刷新界面
        /// </summary>
        Refresh
    }
}
