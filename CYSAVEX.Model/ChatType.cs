using System.ComponentModel;

namespace CYSAVEX.Model
{
    /// <summary>
    /// 消息发送的类型
    /// </summary>
    public enum MsgType
    {
        /// <summary>
        /// 发出
        /// </summary>
        Send = 0,

        /// <summary>
        /// 收到
        /// </summary>
        Receive,

        /// <summary>
        /// 机器人的内容
        /// </summary>
        Robot
    }

    /// <summary>
    /// 聊天类型
    /// </summary>
    public enum ChatType
    {
        /// <summary>
        /// 在线聊天
        /// </summary>
        [Description("在线聊天")]
        Chat = 0,
        
        /// <summary>
        /// 语音对话
        /// </summary>
        [Description("语音对话")]
        Phone,

        /// <summary>
        /// 远程协助
        /// </summary>
        [Description("远程协助")]
        Rdp,

        /// <summary>
        /// 语音与远程
        /// </summary>
        [Description("语音与远程")]
        PhoneAndRdp,
    }

    /// <summary>
    /// 消息的类型
    /// </summary>
    public enum ContentType
    {
        /// <summary>
        /// 文字
        /// </summary>
        [Description("文字")]
        Chat = 0,

        /// <summary>
        /// 语音
        /// </summary>
        [Description("语音")]
        Phone,

        /// <summary>
        /// 远程
        /// </summary>
        [Description("远程")]
        Rdp,

        /// <summary>
        /// 图片
        /// </summary>
        [Description("图片")]
        Pic,

        /// <summary>
        /// 文件
        /// </summary>
        [Description("文件")]
        File
    }

    /// <summary>
    /// No explicit values: Tray is 0 and Exit 1 by position, so reordering changes them.
    /// </summary>
    public enum CloseRemindSelected
    {
        Tray,
        Exit,
    }

    /// <summary>
    /// 显示支付附件上传的状态
    /// </summary>
    public enum FileStatus
    {
        /// <summary>
        /// step0 is the starting Status in both message models. Values are explicit, so reordering
        /// the lines keeps them.
        /// </summary>
        step0 = 0,
        /// <summary>
        /// 已下载（发出的文件即为本地文件）
        /// </summary>
        step1 = 1,
        /// <summary>
        /// 下载或发送失败
        /// </summary>
        step2 = 2,
        step3 = 3,
    }
}
