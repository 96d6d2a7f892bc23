using System;
using System.Reflection;
using CYSAVEX.MelvoTor.MsgModule;
using CYSAVEX.Common;
using CYSAVEX.MelvoTor.Model.Msg;

namespace CYSAVEX.MelvoTor.Helper
{
    /// <summary>
    /// 消息SDK帮助类
    /// </summary>
    public sealed class MsgSdkHelper
    {
        /// <summary>
        /// 消息模块
        /// </summary>
        static IMsg _msg;

        /// <summary>
        /// 消息模块实现类
        /// </summary>
        const string implClassName = "CYSAVEX.MelvoTor.MsgModule.Gy_Msg";

        /// <summary>
        /// 构造函数
        /// </summary>
        MsgSdkHelper()
        {
        }

        /// <summary>
        /// 消息模块类
        /// </summary>
        static IMsg classObj
        {
            // Lazily creates the message module once and caches it in a static field shared by all
            // callers.
            get
            {
                try
                {
                    if (_msg == null)
                    {
                        // The implementation is resolved by type name in the executing assembly;
                        // keep implClassName in step with the real class name.
                        Assembly asm = Assembly.GetExecutingAssembly();
                        // A missing type, or one that does not implement IMsg, leaves _msg null
                        // without any exception.
                        _msg = asm.CreateInstance(implClassName) as IMsg;
                    }
                }
                catch (Exception ex)
                {
                    // A constructor exception is logged and passed on; the next access tries to
                    // create the module again, because _msg is still null.
                    LogHelper.WriteParmLog(ex, "消息服务创建对象失败", LogHelper.LogType.Error);
                    throw;
                }
                return _msg;
            }
        }

        /// <summary>
        /// 初始化消息服务
        /// </summary>
        /// <param name="param"></param>
        public static void InitMsgService(MsgBaseParam param)
        {
            // Must run before Register, Bind or SendMsg, which depend on the module being
            // initialised.
            classObj.InitMsgService(param);
        }

        /// <summary>
        /// 注册消息服务
        /// </summary>
        /// <param name="uid"></param>
        /// <returns>bool: 是否成功</returns>
        public static bool Register(string uid)
        {
            // Returns the module's own success flag unchanged.
            return classObj.Register(uid);
        }

        /// <summary>
        /// 绑定消息服务
        /// </summary>
        /// <param name="uid"></param>
        public static void Bind(string uid)
        {
            classObj.Bind(uid);
        }

        /// <summary>
        /// 退出消息服务
        /// </summary>
        public static void Quit()
        {
            classObj.Quit();
        }

        /// <summary>
        /// 退出消息服务
        /// </summary>
        public static void AsyncQuit()
        {
            // Unlike Quit, this does not wait for the module to finish shutting down.
            classObj.AsyncQuit();
        }

        /// <summary>
        /// 重试消息服务
        /// </summary>
        public static void Retry()
        {
            classObj.Retry();
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="msgmodel"></param>
        public static void SendMsg(string uid, MsgStandardModel msgmodel)
        {
             // Every call goes through classObj, so a null module throws here rather than dropping
             // the message.
             classObj.SendMsg(uid, msgmodel);
        }
    }
}
