using System;

namespace CYSAVEX.MelvoTor.Model
{
    /// <summary>
    /// 数据事件参数
    /// </summary>
    public class DataEventArgs : EventArgs
    {
        /// <summary>
        /// 数据事件参数初始化
        /// </summary>
        /// <param name="data">数据</param>
        public DataEventArgs(object data = null)
        {
            // Data is set only here and is read-only afterwards.
            Data = data;
        }

        /// <summary>
        /// 数据
        /// </summary>
        public object Data { get; }
    }
}
