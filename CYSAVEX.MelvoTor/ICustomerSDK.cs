namespace CYSAVEX.MelvoTor
{
    /// <summary>
    /// 客户侧SDK接口
    /// </summary>
    public interface ICustomerSDK
    {
        /// <summary>
        /// 创建客户侧SDK
        /// </summary>
        bool CreateSDK(Model.CustomerCreateBaseParam param, out string msg);

        /// <summary>
        /// 客户端是否已登录
        /// </summary>
        bool IsLoggedIn { get; }

        /// <summary>
        /// 当前远程服务会话Id
        /// </summary>
        string RDPSessionId { get; }

        /// <summary>
        /// 当前服务请求
        /// </summary>
        object ServiceRequest { get; }

        /// <summary>
        /// 用户登录名
        /// </summary>
        string UserName { get; }

        /// <summary>
        /// 客户申请服务
        /// </summary>
        void CreateServiceRequest(params object[] data);

        /// <summary>
        /// 取消排队
        /// </summary>
        void CancelServiceQueuing();

        /// <summary>
        /// 结束服务请求  
        /// </summary>
        void DropServiceRequest();

        /// <summary>
        /// 申请语音协助
        /// </summary>
        void RequestPhoneSupport(string phoneNumber);

        /// <summary>
        /// 申请远程桌面
        /// </summary>
        void RequestRDPSupport();

        /// <summary>
        /// 发送聊天消息
        /// </summary>
        /// <param name="message"></param>
        void SendChatMessage(string message);

        /// <summary>
        /// 发送聊天消息（扩展）
        /// </summary>
        /// <param name="message"></param>
        void SendChatMessageEx(string message);

        /// <summary>
        /// 用户登录
        /// </summary>
        void CustLogin(string userName);
 
        /// <summary>
        /// 用户登出
        /// </summary>
        void CustLogout();

        /// <summary>
        /// 获取最新程序版本
        /// </summary>
        void GetVersion();

        /// <summary>
        /// 释放SDK
        /// </summary>
        /// <param name="flag">true-强制释放</param>
        void Dispose(bool flag = false);

        /// <summary>
        /// 取消远程桌面请求
        /// </summary>
        void CancelRDPSupport();

        /// <summary>
        /// 应答语音请求
        /// </summary>
        void ResponsePhoneSupport(bool flag, string phoneNumber = "");

        /// <summary>
        /// 关闭语音协助
        /// </summary>
        void ClosePhoneSupport();

        /// <summary>
        /// 应答RDP请求
        /// </summary>
        void ResponseRdpSupport(bool flag);

        /// <summary>
        /// 关闭RDP
        /// </summary>
        void CloseRdpSupport();

        /// <summary>
        /// 用户退出登录时清空资源
        /// </summary>
        void QuitServiceRequest();
    }
}
