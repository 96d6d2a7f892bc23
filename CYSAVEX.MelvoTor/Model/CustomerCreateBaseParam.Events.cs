using System;
using System.Runtime.Serialization;

namespace CYSAVEX.MelvoTor.Model
{ 
    /// <summary>
    /// 客户侧SDK基本参数
    /// </summary>
    [DataContract]
    public partial class CustomerCreateBaseParam
    {
        /// <summary>
        /// 绑定事件（必填）
        /// </summary>
        [DataMember]
        public Action ReBindEvent;

        /// <summary>
        /// 登录超时事件（可选）
        /// </summary>
        [DataMember]
        public Action LoginOverTimeEvent;

        /// <summary>
        /// 登录成功事件（可选）
        /// </summary>
        [DataMember]
        public Action LoginSuccessEvent;

        /// <summary>
        /// 登录失败事件（可选）
        /// </summary>
        [DataMember]
        public Action<string> LoginFailEvent;

        /// <summary>
        /// 注销事件（可选）
        /// </summary>
        [DataMember]
        public Action LoginOutEvent;

        /// <summary>
        /// 创建服务事件（必填）
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> CreateServiceEvent;

        /// <summary>
        /// 创建服务失败事件（可选）
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> CreateServiceErrEvent;

        /// <summary>
        /// 服务结束通知事件（必填）
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> ServiceCompletedEvent;

        /// <summary>
        /// 取消服务请求响应事件（可选）
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> CancelServiceReqResultEvent;

        /// <summary>
        /// 发送文字消息失败事件（可选）
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> SendOrReceiveChatErrEvent;

        /// <summary>
        /// 客户接收文字消息响应事件（可选）
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> ReceiveChatEvent;

        /// <summary>
        /// 申请电话协助（必填）
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> ExpectSupportByPhoneEvent;

        /// <summary>
        /// 申请电话协助操作响应事件（可选）
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> ExpectSupportByPhoneResultEvent;

        /// <summary>
        /// 是否允许应答语音协助事件（必填）
        /// </summary>
        [DataMember]
        public Action<string, EventArgs> AcceptSupportByPhoneRequestEvent;

        /// <summary>
        /// 客户端呼出电话成功事件（可选）
        /// </summary>
        [DataMember]
        public Action<string, EventArgs> PhoneSupportSuccessEvent;

        /// <summary>
        /// 客户端呼出电话失败事件（可选）
        /// </summary>
        [DataMember]
        public Action<string, EventArgs> PhoneSupportFailEvent;

        /// <summary>
        /// 语音结束通知事件（必填）
        /// </summary>
        [DataMember]
        public Action<string, EventArgs> PhoneSupportCompletedEvent;

        /// <summary>
        /// 拨号提醒操作响应事件（可选）
        /// </summary>
        [DataMember]
        public Action<string, EventArgs> ExpectSupportByPhoneAlertEvent;

        /// <summary>
        /// 坐席申请远程桌面事件（必填）
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> ExpectSupportByRDPEvent;

        /// <summary>
        /// 客户申请远程桌面操作响应事件（可选）
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> ExpectSupportByRDPResultEvent;

        /// <summary>
        /// 客户接收远程桌面操作通知事件（必填）
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> RecieveSupportByRDPEvent;

        /// <summary>
        /// 远程桌面结束通知事件（必填）
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> RDPSupportCompletedEvent;

        /// <summary>
        /// 获取版本事件（可选）
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> GetVersionEvent;

        /// <summary>
        /// 字符集
        /// </summary>
        [DataMember]
        public string EncodeType="GB2312";
    }
}
