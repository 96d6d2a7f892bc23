using System;
using System.Reflection;
using System.Drawing;
using CYSAVEX.MelvoTor.RDModule;
using CYSAVEX.Common;
using CYSAVEX.MelvoTor.Model.Rdp;

namespace CYSAVEX.MelvoTor.Helper
{
    /// <summary>
    /// 远程桌面SDK帮助类
    /// </summary>
    public sealed class RdSdkHelper
    {
        /// <summary>
        /// Rdp模块
        /// </summary>
        static IRdp _rdp;

        /// <summary>
        /// Rdp模块实现类
        /// </summary>
        const string implClassName = "CYSAVEX.MelvoTor.RDModule.SRC_Rdp";

        /// <summary>
        /// 构造函数
        /// </summary>
        RdSdkHelper()
        {
        }

        /// <summary>
        /// Rdp模块类
        /// </summary>
        static IRdp classObj
        {
            // The remote desktop module is built once on demand and shared by both the
            // controlled-side and controlling-side calls.
            get
            {
                try
                {
                    if (_rdp == null)
                    {
                        // Reflection on a string type name means the compiler does not check that
                        // SRC_Rdp exists.
                        Assembly asm = Assembly.GetExecutingAssembly();
                        // The `as` cast yields null when the type does not implement IRdp; that
                        // null is cached and every later call throws.
                        _rdp = asm.CreateInstance(implClassName) as IRdp;
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged and passed on to the caller.
                    LogHelper.WriteParmLog(ex, "远程桌面创建对象失败", LogHelper.LogType.Error);
                    throw;
                }
                return _rdp;
            }
        }

         /// <summary>
        /// 远程桌面服务端初始化
        /// </summary>
        /// <param name="csparam"></param>
        public static void RdpSupportInitialize(CreateClientBaseParam csparam)
        {
            // Controlled-side setup; it must come before RdpSupportCreateSession.
            classObj.RdpCSInit(csparam);
        }

        /// <summary>
        /// 远程桌面服务端Uninitialize
        /// </summary>
        static void RdpSupportUninitialize()
        {
            classObj.RdpCSUninit();
        }

        /// <summary>
        /// 远程桌面服务端CreateSession
        /// </summary>
        public static void RdpSupportCreateSession()
        {
            // Creates the controlled-side session on the module initialised by
            // RdpSupportInitialize.
            classObj.RdpCSCreateSession();
        }

        /// <summary>
        /// 远程桌面服务端DestroySession
        /// </summary>
        static void RdpSupportDestroySession()
        {
            classObj.RdpCSDestroySession();
        }

        /// <summary>
        /// 远程桌面服务端CancelRequest
        /// </summary>
        public static void RdpSupportCancelRequest()
        {
            classObj.RdpCSCancelRequest();
        }


        /// <summary>
        /// 远程桌面客户端Initialize
        /// </summary>
        public static void RdpSupportCCInitialize()
        {
            // Controlling-side setup with no parameters; session parameters are passed later to
            // RdpSupportCCCreateSession.
            classObj.RdpCCInit();
        }

        /// <summary>
        /// 远程桌面客户端初始化
        /// </summary>
        /// <param name="ccparam"></param>
        static void RdpSupportCCInitialize(CreateRemoteBaseParam ccparam)
        {
        }

        /// <summary>
        /// 远程桌面客户端Uninitialize
        /// </summary>
        public static void RdpSupportCCUninitialize()
        {
            classObj.RdpCCUninit();
        }

        /// <summary>
        /// 远程桌面客户端CreateSession
        /// </summary>
        /// <param name="ccparam"></param>
        public static void RdpSupportCCCreateSession(CreateRemoteBaseParam ccparam)
        {
            // Session options such as the address come from ccparam, which is passed straight
            // through.
            classObj.RdpCCCreateSession(ccparam);  
        }

        /// <summary>
        /// 远程桌面客户端CreateSession
        /// </summary>
        /// <param name="pstrAddress"></param>
        /// <param name="pstrSession"></param>
        /// <param name="icon"></param>
        static void RdpSupportCCCreateSession(string pstrAddress, string pstrSession, Icon icon = null)
        {
        }

        /// <summary>
        /// 远程桌面客户端DestroySession
        /// </summary>
        static void RdpSupportCCDestroySession()
        {
            // An empty custid is passed, matching the interface default.
            classObj.RdpCCDestroySession("");
        }

        /// <summary>
        /// 远程桌面客户端CancelRequest
        /// </summary>
        /// <param name="custid"></param>
        public static void RdpSupportCCCancelRequest(string custid)
        {
            // custid selects which customer's pending request is cancelled.
            classObj.RdpCCCancelRequest(custid);
        }

    }
}
