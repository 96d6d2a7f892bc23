using System;

namespace CYSAVEX.Client.Alert_Win
{
    /// <summary>
    /// 坐席请求提示窗的参数
    /// </summary>
    public class AlertWinParam
    {
        /// <summary>
        /// 请求方名称
        /// </summary>
        public string Title { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// 接受
        /// </summary>
        public Action acceptFunc { get; set; }

        /// <summary>
        /// 拒绝
        /// </summary>
        public Action cancelFunc { get; set; }
    }
}
