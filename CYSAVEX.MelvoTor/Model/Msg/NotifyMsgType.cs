using System.ComponentModel;
namespace CYSAVEX.MelvoTor.Model.Msg
{
    /// <summary>
    /// 通知消息类型
    /// </summary>
    public enum NotifyMsgType
    {
        /// <summary>
        /// 普通聊天消息
        /// </summary>
        [Description("普通消息")]
        ChatMsg = 0,

        /// <summary>
        /// 普通聊天消息响应
        /// </summary>
        [Description("普通消息响应")]
        ChatResponse = 1,

        /// <summary>
        /// 请求聊天
        /// </summary>
        ChatRequest,

        /// <summary>
        /// 接收聊天
        /// </summary>
        ChatAcceptRequest,

        /// <summary>
        /// 拒绝聊天
        /// </summary>
        ChatRejectRequest,

        /// <summary>
        /// 聊天断开请求
        /// </summary>
        ChatDisconnected,

        /// <summary>
        /// 请求电话协助
        /// </summary>
        PhoneRequest,

        /// <summary>
        /// 接收电话协助
        /// </summary>
        PhoneAcceptRequest,

        /// <summary>
        /// 拒绝电话协助
        /// </summary>
        PhoneRejectRequest,

        /// <summary>
        /// 电话协助断开请求
        /// </summary>
        PhoneDisconnected,

        /// <summary>
        /// 请求远程协助
        /// </summary>
        RDPRequest,

        /// <summary>
        /// 接收远程协助
        /// </summary>
        RDPAcceptRequest,

        /// <summary>
        /// 拒绝远程协助
        /// </summary>
        RDPRejectRequest,

        /// <summary>
        /// 远程协助断开请求
        /// </summary>
        RDPDisconnected,

        /// <summary>
        /// 服务转接请求
        /// </summary>
        ServiceTransfer,

        /// <summary>
        /// API服务器API保活检查
        /// </summary>
        ApiCheckHeartbeat,

        /// <summary>
        /// API服务器API保活响应
        /// </summary>
        ApiHeartbeatResponse,

        /// <summary>
        /// 请求挂起通话协助
        /// </summary>
        HangupPhoneRequest,

        /// <summary>
        /// 请求挂起远程协助
        /// </summary>
        HangupRdpRequest,

        /// <summary>
        /// 放弃语音协助
        /// </summary>
        PhoneNullRequest,

        /// <summary>
        /// 评价Id
        /// </summary>
        ServiceRecordId,
    }
}
