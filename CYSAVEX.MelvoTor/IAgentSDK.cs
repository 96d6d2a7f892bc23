using System;
using System.Collections.Generic;

namespace CYSAVEX.MelvoTor
{
    /// <summary>
    /// 坐席侧SDK接口   
    /// </summary>
    public interface IAgentSDK
    {
        /// <summary>
        /// 创建坐席侧SDK
        /// </summary>
        /// <param name="param"></param>
        /// <param name="msg"></param>
        bool CreateSDK(Model.AgentCreateBaseParam param, out string msg);

        /// <summary>
        /// 是否已登录
        /// </summary>
        bool IsLoggedIn { get; }

        /// <summary>
        /// 当前坐席状态描述
        /// </summary>
        object AgentState { get; }

        /// <summary>
        /// 当前服务列表
        /// </summary>
        object[] AllRequests { get; }

        /// <summary>
        /// 当前Rdp服务会话
        /// </summary>
        object RDPSession { get; }

        /// <summary>
        /// 当前语音呼叫信息
        /// </summary>
        object VoiceCallInfo { get; }

        /// <summary>
        /// 创建服务请求
        /// </summary>
        void CreateServiceRequest(params object[] data);


        /// <summary>
        /// 主动结束服务请求
        /// </summary>
        void DropServiceRequest();

        /// <summary>
        /// 坐席接听服务请求
        /// </summary>
        [Obsolete]
        void ServiceReception();

        /// <summary>
        /// 坐席接听服务请求
        /// </summary>
        /// <param name="callbackFunc"></param>
        void ServiceReception(Action callbackFunc);

        /// <summary>
        /// 坐席发送客户评价请求
        /// </summary>
        void SendServiceScore(string custid, string recordid);

        /// <summary>
        /// 申请语音协助
        /// </summary>
        void CreateVoiceCall(params object[] data);

        /// <summary>
        /// 结束语音协助
        /// </summary>
        /// <param name="accessToken"></param>
        void DropVoiceCall(string accessToken);

        /// <summary>
        /// 拒绝语音协助
        /// </summary>
        /// <param name="custid"></param>
        void RejectVoiceCall(string custid);

        /// <summary>
        /// 申请远程桌面
        /// </summary>
        void RDPConnect(params object[] data);

        /// <summary>
        /// 中断远程桌面
        /// </summary>
        void RDPDisconnect(params object[] data);

        /// <summary>
        /// 拒绝远程桌面
        /// </summary>
        /// <param name="custid"></param>
        void RejectRDPConnect(string custid);

        /// <summary>
        /// 发送聊天消息
        /// </summary>
        /// <param name="objId"></param>
        /// <param name="message"></param>
        void SendChatMessage(string objId, string message);

        /// <summary>
        /// 发送聊天消息（扩展）
        /// </summary>
        /// <param name="objId"></param>
        /// <param name="message"></param>
        void SendChatMessageEx(string objId, string message);

        /// <summary>
        /// 查询所有坐席技能
        /// </summary>
        IList<T> QueryAllAcdSkillInfo<T>()
        where T : class;

        /// <summary>
        /// 查询当前坐席技能
        /// </summary>
        IList<T> QueryAgentAcdSkillInfo<T>(string agentId)
        where T : class;

        /// <summary>
        /// 查询排队人数
        /// </summary>
        /// <param name="agentId"></param>
        int QueryQueueNumber(string agentId);

        /// <summary>
        /// 主管转接到坐席
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="agentId"></param>
        bool TransToAgent(string sessionId, string agentId);

        /// <summary>
        /// 主管转接到队列
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="skillId"></param>
        bool TransToQueue(string sessionId, string skillId);

        /// <summary>
        /// 挂起语音呼叫
        /// </summary>
        /// <param name="custid"></param>
        void HangonPhoneRequest(string custid);

        /// <summary>
        /// 挂起远程桌面
        /// </summary>
        /// <param name="custid"></param>
        void HangonRdpRequest(string custid);

        /// <summary>
        /// 设置配置
        /// </summary>
        void SetConfig(IDictionary<string, string> parameters);

        /// <summary>
        /// Returns an int status rather than bool, unlike CreateSDK.
        /// </summary>
        int AgentLogin();

        /// <summary>
        /// Pairs with AgentLogin.
        /// </summary>
        void AgentLogout();

        /// <summary>
        /// Marks the agent ready to take requests; AgentSetNotReady reverses it.
        /// </summary>
        void AgentSetReady();

        /// <summary>
        /// Opposite of AgentSetReady.
        /// </summary>
        void AgentSetNotReady();

        /// <summary>
        /// The operation argument is untyped; the implementation decides what it accepts.
        /// </summary>
        void FinishWork(object operation);

        /// <summary>
        /// The Answer, Reject and Release calls each act on one session, identified by sessionId.
        /// </summary>
        void Answer(string sessionId);

        /// <summary>
        /// Declines the session named by sessionId.
        /// </summary>
        void Reject(string sessionId);

        /// <summary>
        /// Ends only the given session; ReleaseAll ends every session.
        /// </summary>
        void Release(string sessionId);

        /// <summary>
        /// Releases every session without naming one.
        /// </summary>
        void ReleaseAll();

        /// <summary>
        /// 释放SDK
        /// </summary>
        /// <param name="flag">true-强制释放</param>
        void Dispose(bool flag = false);

        /// <summary>
        /// 退出登录时清空排队状态长连接和参数
        /// </summary>
        void QuitServiceRequest();
    }
}
