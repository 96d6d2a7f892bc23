using System;

namespace CYSAVEX.MelvoTor.Model
{
    /// <summary>
    /// 错误事件参数
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to an empty string rather than null when no message is given.
        /// </summary>
        private string _msg;

        /// <summary>
        /// 事件参数初始化
        /// </summary>
        /// <param name="msg">参数</param>
        public ErrorEventArgs(string msg = "")
        {
            _msg = msg;
        }

        /// <summary>
        /// 消息
        /// </summary>
        public string Message
        {
            get { return _msg; }
        }
    }
}
