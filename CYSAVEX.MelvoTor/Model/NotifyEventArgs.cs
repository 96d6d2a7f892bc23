/*
 * Carries one MsgStandardModel to ES_MSG_NOTIFICATION handlers; the model is set once in the
 * constructor and read through ContentObj.
 */
using CYSAVEX.MelvoTor.Model.Msg;
using System;

namespace CYSAVEX.MelvoTor.Model
{
    /// <summary>
    /// 通知事件参数
    /// </summary>
    public class NotifyEventArgs : EventArgs
    {
        private MsgStandardModel _contentObj =null;

        /// <summary>
        /// 通知事件参数初始化
        /// </summary>
        /// <param name="content">参数</param>
        public NotifyEventArgs(MsgStandardModel content = null)
        {
            // A null content stays null, so handlers should check ContentObj.
            _contentObj = content;
        }

        /// <summary>
        /// 通知对象
        /// </summary>
        public MsgStandardModel ContentObj
        {
            get { return _contentObj; }
        }
    }
}
