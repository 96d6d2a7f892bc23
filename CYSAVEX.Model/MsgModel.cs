/*
 * Chat message model for display. It holds the direction, content kind, sender title, body and
 * time, and derives an avatar letter and a timestamped heading from them. Robot replies carry a
 * list of recommended titles, and a file message keeps JSON in MsgContent, which FileContent turns
 * into a ShowFileContent. None of its properties raise change notifications.
 */
using CYSAVEX.Common;
using CYSAVEX.Model.ApiResponseParam;
using System;
using System.Collections.Generic;
using System.Windows.Documents;

namespace CYSAVEX.Model
{
    public class MsgModel
    {
        /// <summary>
        /// 消息方向
        /// </summary>
        public MsgType MsgType { get; set; }

        /// <summary>
        /// 消息内容
        /// </summary>
        public ContentType ContentType { get; set; } = ContentType.Chat;

        /// <summary>
        /// 消息标题（发信人/接受人）
        /// </summary>
        public string MsgTitle { get; set; }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string MsgContent { get; set; }

        /// <summary>
        /// 发信时间
        /// </summary>
        public DateTime MsgTime { get; set; }

        /// <summary>
        /// 显示图片
        /// </summary>
        public string ShowPic
        {
            get
            {
                // Uses the first character of MsgTitle as the avatar text, or an empty string when
                // the title is null or empty, which also keeps Substring from throwing.
                return string.IsNullOrEmpty(MsgTitle) ? "" : MsgTitle.Substring(0, 1);
            }
        }

        /// <summary>
        /// 显示显示
        /// </summary>
        public string ShowTitle
        {
            get
            {
                // For example, title "A" sent at 14:05:09 gives "A【14:05:09】"; HH is the 24-hour
                // clock, and the date is dropped.
                return MsgTitle + "【" + MsgTime.ToString("HH:mm:ss") + "】";
            }
        }

        #region [机器人知识库内容]

        /// <summary>
        /// 机器人触发来的消息内容，
        /// 多于3条时折叠，以供用户阅读
        /// </summary>
        public string MoreContent { get; set; }

        /// <summary>
        /// 机器人触发来的消息内容，
        /// 显示3条以内的信息，多于3条时折叠
        /// </summary>
        public List<RecommendContent> LstRecommends { get; set; }

        /// <summary>
        /// 推荐知识点数量
        /// </summary>
        public int RecommendCount
        {
            get
            {
                // A null list counts as zero.
                return (LstRecommends ?? new List<RecommendContent>()).Count;
            }
        }

        #endregion

        #region [已上传附件状态都放到模型的属性字段里去]

        /// <summary>
        /// 文件状态
        /// </summary>
        public FileStatus Status { get; set; } = FileStatus.step0;

        /// <summary>
        /// 本地文件路径
        /// </summary>
        public string LocalFilePath { get; set; }

        /// <summary>
        /// 存储的文件
        /// </summary>
        public ShowFileContent FileContent
        {
            get
            {
                ShowFileContent result = null;
                // Only file messages are parsed, again on every read; other content types and any
                // parse failure give null.
                if (ContentType == ContentType.File)
                {
                    try
                    {
                        result = CommonTools.DeserializeJsonToObject<ShowFileContent>(MsgContent);
                    }
                    catch
                    {

                    }
                }
                return result;
            }
        }

        #endregion

        /// <summary>
        /// 搜索消息记录的标记ID
        /// </summary>
        public string SearchId { get; set; }
    }

    /// <summary>
    /// One recommended knowledge item shown under a robot reply.
    /// </summary>
    public class RecommendContent
    {
        public string RecommendTitle { get; set; }
    }

    /// <summary>
    /// JSON shape of a file message body: the display file name and the stored object's OSS name.
    /// </summary>
    public class ShowFileContent
    {
        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileNmme { get; set; }

        /// <summary>
        /// oss的名称
        /// </summary>
        public string OssFileName { get; set; }
    }
}
