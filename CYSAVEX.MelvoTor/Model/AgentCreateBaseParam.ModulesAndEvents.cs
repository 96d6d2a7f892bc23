using System;
using System.Runtime.Serialization;
using CYSAVEX.MelvoTor.Model;
using CYSAVEX.MelvoTor.Model.Msg;
using CYSAVEX.MelvoTor.Model.Call;
using CYSAVEX.MelvoTor.Model.Rdp;

namespace CYSAVEX.MelvoTor.Model
{
    /// <summary>
    /// 坐席侧SDK基本参数
    /// </summary>
    [DataContract]
    public partial class AgentCreateBaseParam
    {
        /// <summary>
        /// 消息服务初始化参数（必填）
        /// </summary>
        [DataMember]
        public MsgBaseParam Msg;

        /// <summary>
        /// 语音呼叫初始化参数（必填）
        /// </summary>
        [DataMember]
        public CallBaseParam Call;

        /// <summary>
        /// 远程桌面初始化参数（必填）
        /// </summary>
        [DataMember]
        public CreateRemoteBaseParam RD;

        /// <summary>
        /// 绑定事件
        /// </summary>
        [DataMember]
        public Action AuthEvent;

        /// <summary>
        /// 成功登录事件
        /// </summary>
        [DataMember]
        public Action LoginSuccessEvent;

        /// <summary>
        /// 登录失败事件
        /// </summary>
        [DataMember]
        public Action<string> LoginFailEvent;

        /// <summary>
        /// 注销事件
        /// </summary>
        [DataMember]
        public Action LoginOutEvent;

        /// <summary>
        /// 接听请求事件
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> ServiceReceptionEvent;

        /// <summary>
        /// 收到新请求
        /// </summary>
        [DataMember]
        public Action NewServiceRequest;

        /// <summary>
        /// 客户评价请求成功失败事件
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> SendEvaluateEvent;

        /// <summary>
        /// 语音呼叫成功事件
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> CreatePhoneSupportSuccess;

        /// <summary>
        /// 语音呼叫失败事件
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> CreatePhoneSupportFail;

        /// <summary>
        /// 拒绝语音呼叫事件
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> PhoneSupportRejected;

        /// <summary>
        /// 申请远程桌面成功事件
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> CreateRdpSupportSuccess;

        /// <summary>
        /// 申请远程桌面失败事件
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> CreateRdpSupportFail;

        /// <summary>
        /// 拒绝远程桌面事件
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> RdpSupportRejected;

        /// <summary>
        /// 获取远程桌面开启结果事件
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> RdpConnectResult;
 
        /// <summary>
        /// RDP断开连接事件
        /// </summary>
        [DataMember]
        public Action RdpDisconnected;

        /// <summary>
        /// 发送聊天消息成功事件
        /// </summary>
        [DataMember]
        public Action ChatMessageSendSuccess;

        /// <summary>
        /// 发送聊天消息失败事件
        /// </summary>
        [DataMember]
        public Action ChatMessageSendFail;

        /// <summary>
        /// 发送聊天消息响应失败事件
        /// </summary>
        [DataMember]
        public Action<string, EventArgs> ChatMessageArrive;

        /// <summary>
        /// 服务结束通知事件
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> ServiceCompleted;

        /// <summary>
        /// 登录到API服务器失败事件
        /// </summary>
        [DataMember]
        public Action ConnAPIServerError;

        /// <summary>
        /// 查忙响应事件
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> ServiceReadyResult;

        /// <summary>
        /// 查忙响应事件
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> ServiceNotReadyResult;

        /// <summary>
        /// 转接 转接成功事件
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> TransSuccessEvent;

        /// <summary>
        /// 转接 转接失败事件
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> TransFailEvent;

        /// <summary>
        /// 转接 被转接到人事件
        /// </summary>
        [DataMember]
        public Action<object, EventArgs> TransReceiveEvent;

        /// <summary>
        /// 规定首页是否详细信息页(false详细信息页，true便利店列表页)
        /// </summary>
        [DataMember]
        public bool IsIndexPageShowOrgInfo = false;
    }
}
