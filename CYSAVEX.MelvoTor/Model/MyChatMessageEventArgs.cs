namespace CYSAVEX.MelvoTor.Model
{
    using System;
    
    /// <summary>
    /// 聊天语音通道发来的消息
    /// </summary>
    public class MyChatMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Set once by either constructor and never changed; handlers read it through Sender.
        /// </summary>
        private object sender;
        private string message;
        private RobotRetParam robotResut;
        private ChatResponse aliRobotResut;

        /// <summary>
        /// Leaves aliRobotResut null, and if the third argument is omitted both robot results stay
        /// null, so only Message carries content.
        /// </summary>
        public MyChatMessageEventArgs(object sender, string message, RobotRetParam robotresut = null)
        {
            this.sender = sender;
            this.message = message;
            robotResut = robotresut;
        }

        /// <summary>
        /// Leaves robotResut null, so at most one of RobotResut and AliRobotResut is non-null.
        /// </summary>
        public MyChatMessageEventArgs(object sender, string message, ChatResponse robotresut)
        {
            this.sender = sender;
            this.message = message;
            aliRobotResut = robotresut;
        }

        public object Sender
        {
            get { return sender; }
        }

        public string Message
        {
            get { return message; }
        }

        public RobotRetParam RobotResut
        {
            get { return robotResut; }
        }

        /// <summary>
        /// Null unless this instance came from the ChatResponse constructor.
        /// </summary>
        public ChatResponse AliRobotResut
        {
            get { return aliRobotResut; }
        }
    }
}
