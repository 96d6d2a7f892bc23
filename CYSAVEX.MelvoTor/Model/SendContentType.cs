using System.ComponentModel;

namespace CYSAVEX.MelvoTor.Model
{
    /// <summary>
    /// Members carry no explicit values, so their order gives 0 for Chat through 4 for File;
    /// reordering changes any stored or transmitted number. The Description attributes hold the
    /// display text.
    /// </summary>
    public enum SendContentType
    {
        /// <summary>
        /// 文字
        /// </summary>
        [Description("文字")]
        Chat,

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
}
