using System;
using System.Reflection;
using CYSAVEX.MelvoTor.CallModule;
using CYSAVEX.Common;
using CYSAVEX.MelvoTor.Model.Call;

namespace CYSAVEX.MelvoTor.Helper
{
    /// <summary>
    /// 语音呼叫SDK帮助类
    /// </summary>
    public sealed class CallSdkHelper
    {
        /// <summary>
        /// 呼叫模块
        /// </summary>
        static ICall _call;

        /// <summary>
        /// 呼叫模块实现类
        /// </summary>
        const string implClassName = "CYSAVEX.MelvoTor.CallModule.Aliyun_Call";

        /// <summary>
        /// 构造函数
        /// </summary>
        CallSdkHelper()
        {
        }

        /// <summary>
        /// 呼叫模块类
        /// </summary>
        static ICall classObj
        {
            // Created once on first use and then reused for the process lifetime.
            get
            {
                try
                {
                    if (_call == null)
                    {
                        // The type is looked up by full name in this assembly, so renaming or
                        // moving Aliyun_Call silently breaks the lookup.
                        Assembly asm = Assembly.GetExecutingAssembly();
                        // If the type is missing, or does not implement ICall, _call stays null
                        // and the callers below throw NullReferenceException.
                        _call = asm.CreateInstance(implClassName) as ICall;
                    }
                }
                catch (Exception ex)
                {
                    // A creation failure is logged and passed on to the caller.
                    LogHelper.WriteParmLog(ex, "语音呼叫创建对象失败", LogHelper.LogType.Error);
                    throw;
                }
                return _call;
            }
        }

        /// <summary>
        /// 初始化语音呼叫
        /// </summary>
        /// <param name="param"></param>
        public static void InitVoiceCall(CallBaseParam param)
        {
            // No null check here, so a failed creation surfaces as an exception in the caller.
            classObj.InitVoiceCall(param);
        }

        /// <summary>
        /// 创建语音呼叫
        /// </summary>
        /// <param name="callerNo"></param>
        /// <param name="calleeNo"></param>
        public static void CreateVoiceCall(string callerNo, string calleeNo)
        {
            classObj.CreateVoiceCall(callerNo, calleeNo);
        }

        /// <summary>
        /// 销毁语音呼叫
        /// </summary>
        public static void DropVoiceCall()
        {
            classObj.DropVoiceCall();
        }
    }
}
