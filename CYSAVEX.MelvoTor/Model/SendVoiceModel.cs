using System;

namespace CYSAVEX.MelvoTor.Model
{
    /// <summary>
    /// 发送语音数据参数
    /// </summary>
    [Serializable]
    public class SendVoiceModel
    {
        /// <summary>
        /// 语音数据参数初始化
        /// </summary>
        /// <param name="phoneNumber">语音参数</param>
        public SendVoiceModel(string phoneNumber = "")
        {
            // Defaults to an empty string, so PhoneNumber is never null unless set to null
            // afterwards.
            PhoneNumber = phoneNumber;
        }

        /// <summary>
        /// 语音参数
        /// </summary>
        public string PhoneNumber { get; set; }
    }
}
