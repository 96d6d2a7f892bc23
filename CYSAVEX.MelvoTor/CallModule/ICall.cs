using CYSAVEX.MelvoTor.Model.Call;

namespace CYSAVEX.MelvoTor.CallModule
{
    /// <summary>
    /// 呼叫功能服务接口
    /// </summary>
    public interface ICall
    {
        /// <summary>
        /// 初始化语音呼叫
        /// </summary>
        /// <param name="param"></param>
        void InitVoiceCall(CallBaseParam param);

        /// <summary>
        /// 申请语音呼叫
        /// </summary>
        /// <param name="callerNo"></param>
        /// <param name="calleeNo"></param>
        void CreateVoiceCall(string callerNo,string calleeNo);

        /// <summary>
        /// 销毁语音呼叫
        /// </summary>
        void DropVoiceCall();
    }
}
