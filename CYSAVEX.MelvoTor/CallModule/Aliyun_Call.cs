/*
 * Places voice calls through CallApi for the ICall contract. InitVoiceCall stores a parameter
 * object in a static field that every instance shares. CreateVoiceCall later reads that object's
 * ES_CALL_SUCCESS and ES_CALL_FAIL delegates to report each call's outcome, so Init must run first
 * or no callback fires. DropVoiceCall does nothing.
 */
using System;
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.MelvoTor.Model.Call;
using CYSAVEX.MelvoTor.HttpRequest;

namespace CYSAVEX.MelvoTor.CallModule
{
    /// <summary>
    /// 阿里云语音呼叫
    /// </summary>
    public sealed class Aliyun_Call : ICall
    {
        /// <summary>
        /// 接入鉴权码
        /// </summary>
        static string accesstoken;

        /// <summary>
        /// 语音呼叫参数
        /// </summary>
        static Aliyun_CallParam Param;

        /// <summary>
        /// 初始化语音呼叫模块
        /// </summary>
        public void InitVoiceCall(CallBaseParam param)
        {
            // Runs on a pool thread and is waited for, so Param is set when CreateVoiceCall starts
            // right after.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    // A null param falls back to a default Aliyun_CallParam. A CallBaseParam of
                    // any other type makes the as-cast yield null, which leaves Param null and
                    // turns off both callbacks.
                    Param = (param??new Aliyun_CallParam()) as Aliyun_CallParam;
                }
                catch (Exception ex)
                {
                    LogHelper.WriteParmLog(ex, "阿里云语音呼叫初始化失败", LogHelper.LogType.Error);
                }
            }).Wait();
        }

        /// <summary>
        /// 创建语音呼叫
        /// </summary>
        public void CreateVoiceCall(string callerNo, string calleeNo)
        {
            // The task is not awaited, so the method returns before the request is sent. The
            // caller learns the outcome only through the callbacks, each of which gets callerNo as
            // its sender.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    var param = new AliyunCallParam();
                    param.Caller = callerNo;
                    param.Callee= calleeNo;

                    var rst = CallApi.StartBack2BackCallApi(param);
                    // A failed result is turned into an exception so it reaches the same catch as
                    // thrown errors, with RetMsg as the logged message.
                    if (!rst.Success)
                        throw new Exception(rst.RetMsg);

                     //创建语音呼叫成功回调
                    if (Param != null && Param.ES_CALL_SUCCESS != null)
                        Param.ES_CALL_SUCCESS(callerNo, new EventArgs());
                }
                catch (Exception ex)
                {
                    LogHelper.WriteParmLog(ex, "创建语音呼叫失败", LogHelper.LogType.Error);
                    //创建语音呼叫失败回调
                    if (Param!=null && Param.ES_CALL_FAIL != null)
                        Param.ES_CALL_FAIL(callerNo, new EventArgs());
                }
            });
        }

        /// <summary>
        /// 销毁语音呼叫
        /// </summary>
        public void DropVoiceCall()
        {

        }
    }
}
