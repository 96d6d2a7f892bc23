using CYSAVEX.MelvoTor.Model.Msg;

namespace CYSAVEX.MelvoTor.MsgModule
{
    /// <summary>
    /// 消息模块接口
    /// </summary>
    public interface IMsg
    {
        /// <summary>
        /// 初始化消息服务
        /// </summary>
        /// <param name="param"></param>
        void InitMsgService(MsgBaseParam param);

        /// <summary>
        /// 注册消息服务
        /// </summary>
        /// <param name="uid"></param>
        /// <returns>bool: 是否成功</returns>
        bool Register(string uid);

        /// <summary>
        /// 绑定消息服务
        /// </summary>
        /// <param name="uid"></param>
        void Bind(string uid);

        /// <summary>
        /// 退出消息服务
        /// </summary>
        void Quit();

        /// <summary>
        /// 退出消息服务
        /// </summary>
        void AsyncQuit();

        /// <summary>
        /// 重试消息服务
        /// </summary>
        void Retry();

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="msgmodel"></param>
        void SendMsg(string uid, MsgStandardModel msgmodel);
    }
}
