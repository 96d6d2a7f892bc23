using CYSAVEX.MelvoTor.Model;
using System;

namespace CYSAVEX.MelvoTor.Model.Call
{
    /// <summary>
    /// 阿里云语音呼叫参数
    /// </summary>
    public class Aliyun_CallParam: CallBaseParam
    {
        /// <summary>
        /// 呼叫组件版本
        /// </summary>
        public override string CallVision
        {
            get
            {
                // Fixed label that identifies this call component version.
                return "阿里云语音呼叫V1.0";
            }
        }
        /// <summary>
        /// 成功
        /// </summary>
        public EventHandler<EventArgs> ES_CALL_SUCCESS { get; set; }
        /// <summary>
        /// 失败
        /// </summary>
        public EventHandler<EventArgs> ES_CALL_FAIL { get; set; }
    }
}
