/*
 * One entry of a service conversation history, bindable through ViewModelBase. Plain fields name
 * the record, the client, the seat, the direction and the message, and read-only properties derive
 * the opposite direction, an avatar letter and timestamped headings for either side. Status and
 * LocalFilePath raise PropertyChanged so a view updates when they change, and FileContent parses a
 * file message's JSON body.
 */
using CYSAVEX.Common;
using GalaSoft.MvvmLight;
using System;

namespace CYSAVEX.Model
{
    public class ServiceRecordDetailModel : ViewModelBase
    {
        /// <summary>
        /// 服务明细记录Id
        /// </summary>
        public string ServiceRecordDetailId { get; set; }

        /// <summary>
        /// 服务记录Id
        /// </summary>
        public string ServiceRecordId { get; set; }

        /// <summary>
        /// 发信的方向
        /// </summary>
        public MsgType Direction { get; set; } = MsgType.Send;

        /// <summary>
        /// 客户的ID
        /// </summary>
        public string ClientUserId { get; set; }

        /// <summary>
        /// 客户的名称
        /// </summary>
        public string ClientUserName { get; set; }

        /// <summary>
        /// 当前对话的坐席
        /// </summary>
        public string SeatId { get; set; }

        /// <summary>
        /// 当前对话的坐席名称
        /// </summary>
        public string SeatName { get; set; }

        /// <summary>
        /// 发信的日期
        /// </summary>
        public DateTime ReceiptDate { get; set; }

        /// <summary>
        /// 发信的消息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 信息的类型
        /// </summary>
        public ContentType MessageType { get; set; } = ContentType.Chat;

        /// <summary>
        /// 相反的飞信方向
        /// </summary>
        public MsgType Redirection
        {
            get
            {
                // Receive maps to Send and Send maps to Receive; Robot, or any other value, falls
                // back to Send.
                MsgType result = MsgType.Send;
                if (Direction == MsgType.Receive)
                {
                    result = MsgType.Send;
                }
                else if (Direction == MsgType.Send)
                {
                    result = MsgType.Receive;
                }
                return result;
            }
        }

        /// <summary>
        /// 显示图片
        /// </summary>
        public string ShowPic
        {
            get
            {
                // Uses the first character of ClientUserName, or an empty string for a null or
                // empty name, so Substring cannot throw.
                return string.IsNullOrEmpty(ClientUserName) ? "" : ClientUserName.Substring(0, 1);
            }
        }

        /// <summary>
        /// 显示显示
        /// </summary>
        public string ShowTitle
        {
            get
            {
                // Heading for the client's side; for example, name "A" at 09:30:00 gives
                // "A【09:30:00】".
                return ClientUserName + "【" + ReceiptDate.ToString("HH:mm:ss") + "】";
            }
        }

        /// <summary>
        /// 显示显示
        /// </summary>
        public string ShowSeatTitle
        {
            get
            {
                // Same format as ShowTitle, but with SeatName for the seat's side of the dialogue.
                return SeatName + "【" + ReceiptDate.ToString("HH:mm:ss") + "】";
            }
        }

        #region [已上传附件状态都放到模型的属性字段里去]

        private FileStatus status = FileStatus.step0;

        /// <summary>
        /// 文件状态
        /// </summary>
        public FileStatus Status
        {
            get { return status; }
            set
            {
                status = value;
                // The name string must match the property name, or bindings on Status never
                // refresh.
                RaisePropertyChanged("Status");
            }
        }


        private string localFilePath;

        /// <summary>
        /// 本地文件路径
        /// </summary>
        public string LocalFilePath
        {
            get { return localFilePath; }
            set
            {
                localFilePath = value;
                RaisePropertyChanged("LocalFilePath");
            }
        }
        

        /// <summary>
        /// 存储的文件
        /// </summary>
        public ShowFileContent FileContent
        {
            get
            {
                ShowFileContent result = null;
                // Only file messages are parsed, and parsing repeats on each read; a malformed
                // body is swallowed and gives null, so callers must check for null.
                if (MessageType == ContentType.File)
                {
                    try
                    {
                        result = CommonTools.DeserializeJsonToObject<ShowFileContent>(Message);
                    }
                    catch
                    {
                    }
                }
                return result;
            }
        }

        #endregion


    }
}
