using CYSAVEX.MelvoTor.Model.Rdp;

namespace CYSAVEX.MelvoTor.RDModule
{
   /// <summary>
    /// 远程桌面（RDP）接口
    /// </summary>
    public interface IRdp
    {
        #region 远程桌面服务端
        /// <summary>
        /// 远程桌面服务端初始化
        /// </summary>
        /// <param name="csparam"></param>
        void RdpCSInit(CreateClientBaseParam csparam);

        /// <summary>
        /// 远程桌面服务端Uninitialize
        /// </summary>
        void RdpCSUninit();

        /// <summary>
        /// 远程桌面服务端CreateSession
        /// </summary>
        void RdpCSCreateSession();

        /// <summary>
        /// 远程桌面服务端DestroySession
        /// </summary>
        void RdpCSDestroySession();

        /// <summary>
        /// 远程桌面服务端CancelRequest
        /// </summary>
        void RdpCSCancelRequest();

        /// <summary>
        /// 远程桌面服务端CreateDataSession
        /// </summary>
        void RdpCSCreateDataSession();

        /// <summary>
        /// 远程桌面服务端DestroyDataSession
        /// </summary>
        void RdpCSDestroyDataSession();

        /// <summary>
        /// 远程桌面服务端初始化声音会话
        /// </summary>
        void RdpCSCreateSoundSession();

        /// <summary>
        /// 远程桌面服务端Destroy声音会话
        /// </summary>
        void RdpCSDestroySoundSession();
        #endregion

        #region 远程桌面客户端
        /// <summary>
        /// 远程桌面客户端方法Initialize
        /// </summary>
        void RdpCCInit();

        /// <summary>
        /// 远程桌面客户端方法Uninitialize
        /// </summary>
        void RdpCCUninit();

        /// <summary>
        /// 远程桌面客户端方法CreateSession
        /// </summary>
        /// <param name="ccparam"></param>
        void RdpCCCreateSession(CreateRemoteBaseParam ccparam);

        /// <summary>
        /// 远程桌面客户端方法DestroySession
        /// </summary>
        /// <param name="custid"></param>
        void RdpCCDestroySession(string custid = "");

        /// <summary>
        /// 远程桌面客户端方法CancelRequest
        /// </summary>
        /// <param name="custid"></param>
        void RdpCCCancelRequest(string custid = "");
        #endregion
    }
}
