/*
 * Event arguments for the SRC_ remote-control callbacks, carrying an untyped client, session and
 * data object that are fixed in the constructor and only read afterwards.
 */
using System;

namespace CYSAVEX.MelvoTor.Model.Rdp
{
    /// <summary>
    /// 向日葵SDK事件参数
    /// </summary>
    public class SRC_EventArgs : EventArgs
    {
        private object client;
        private object session;
        private object data;

        /// <summary>
        /// 向日葵SDK事件参数初始化
        /// </summary>
        /// <param name="client"></param>
        /// <param name="session"></param>
        /// <param name="data"></param>
        public SRC_EventArgs(object client=null, object session=null, object data=null)
        {
            // Arguments default to null, so events pass only what they have; handlers cast each
            // property to the type they expect.
            this.client = client;
            this.session = session;
            this.data = data;
        }

        public object Client
        {
            get { return this.client; }
        }
        public object Session
        {
            get { return this.session; }
        }
        public object Data
        {
            get { return this.data; }
        }
    }
}
