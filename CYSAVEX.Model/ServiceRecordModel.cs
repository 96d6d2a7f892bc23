using CYSAVEX.Common;
using CYSAVEX.Model.ApiRequestParam;
using CYSAVEX.Model.ApiResponseParam;
using System;
using System.Windows;


namespace CYSAVEX.Model
{
    /// <summary>
    /// Marked for Clone, which copies through BinaryFormatter.
    /// </summary>
    [Serializable]
    public class ServiceRecordModel : BaseModel
    {
        /// <summary>
        /// 服务记录Id
        /// </summary>
        public string ServiceRecordId { get; set; }

        /// <summary>
        /// 坐席Id
        /// </summary>
        public string SeatId { get; set; }

        /// <summary>
        /// 客户的ID
        /// </summary>
        public string ClientUserId { get; set; }

        /// <summary>
        /// 服务编号
        /// </summary>
        public string ServiceCode { get; set; }

        /// <summary>
        /// 坐席名称
        /// </summary>
        public string SeatName { get; set; }

        /// <summary>
        /// 服务类型
        /// </summary>
        public ChatType ServeiceType { get; set; }

        /// <summary>
        /// 服务开始时间
        /// </summary>
        public DateTime BeginDateTime { get; set; }

        /// <summary>
        /// 服务结束时间
        /// </summary>
        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// 评分
        /// </summary>
        public int Score { get; set; }

        /// <summary>
        /// 最新一条记录
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 显示图片
        /// </summary>
        public string HeadPic
        {
            get
            {
                // SeatName must be non-empty; Substring throws on null or empty. The first
                // character serves as a text avatar.
                return SeatName.Substring(0, 1);
            }
        }

        /// <summary>
        /// 服务类型显示
        /// </summary>
        public string ServerTypeName
        {
            get
            {
                // The description is always wrapped in parentheses, e.g. a value whose description
                // is X shows as "(X)".
                return "(" + EnumUtility.GetDescription(ServeiceType, true) + ")";
            }
        }

        /// <summary>
        /// 显示消息
        /// </summary>
        public string ShowMsg
        {
            get
            {
                // Removes CR and LF so the latest message fits one line, e.g. "a\r\nb" becomes
                // "ab". Message must not be null.
                return Message.Replace("\r", "").Replace("\n", "");
            }
        }

        /// <summary>
        /// 服务编号显示
        /// </summary>
        public string ServiceCodeText
        {
            get
            {
                // A null ServiceCode leaves just the label.
                return "服务编号：" + ServiceCode;
            }
        }
    }
}
