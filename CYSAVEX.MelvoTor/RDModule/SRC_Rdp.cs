/*
 * Drives both sides of a remote desktop link through the native calls wrapped by SRC_Slapi. The
 * controlled side (CS methods) logs a client in, opens desktop, data and sound sessions, and
 * relays native client and session callbacks as events on the SRC_CreateClientParam delegates. The
 * controlling side (CC methods) creates a remote, opens each desktop session in its own WPF window
 * and relays remote callbacks to SRC_CreateRemoteParam delegates. All state is static, so every
 * instance shares one client handle, one remote handle, the session handles and the callback
 * delegates. Most methods queue their work on Task.Factory and return at once, reporting success
 * or failure only through the event delegates, while rdpDict and idDict link each customer id to
 * its session and window in both directions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CYSAVEX.MelvoTor.RDModule
{
    using CYSAVEX.Common;
    using CYSAVEX.MelvoTor.HttpRequest;
    using CYSAVEX.MelvoTor.Model.Rdp;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;

    public sealed class SRC_Rdp : IRdp
    {
        /// <summary>
        /// Native client handle from SLCreateClient; it stays 0 until RdpCSInit's queued task has
        /// created the client, so CS calls that run before then pass 0 to the native API.
        /// </summary>
        static uint m_client = 0;
        /// <summary>
        /// Session handles for the controlled side's desktop, data and sound sessions; each is
        /// overwritten by its create method, read by the matching destroy method and the failure
        /// events, and keeps its value after destroy.
        /// </summary>
        static uint m_client_desktopSession;
        static uint m_client_dataTransSession;
        static uint m_client_soundSession;

        /// <summary>
        /// Delegates handed to native code are kept in static fields so the garbage collector
        /// cannot reclaim them while native code may still call them; a delegate referenced only by
        /// a local would become collectable once the registering call returned.
        /// </summary>
        static SLCLIENT_CALLBACK m_clientcallback;
        static SLSESSION_CALLBACK m_client_desktopcallback;
        static SLSESSION_CALLBACK m_client_datacallback;

        /// <summary>
        /// Event sink for the controlled side, set by RdpCSInit; every raise checks both it and the
        /// specific delegate for null, so an event with no handler is simply dropped.
        /// </summary>
        static SRC_CreateClientParam CSParam = null;

        #region 【被控端】actions
        /// <summary>
        /// Runs the whole setup on a pool task and returns immediately: fetch login data from
        /// RdpApi, build the callbacks, initialize the API, create the client, optionally open a
        /// log, register the client callback and log in. Any exception at any step, including a
        /// failed RdpApi result whose RetMsg becomes the message, is logged and reported through
        /// ES_SLCLIENT_ONCONNECTFAIL; the outcome of the login itself arrives later through
        /// ClientCallback.
        /// </summary>
        public void RdpCSInit(CreateClientBaseParam csparam)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var rRet = RdpApi.GetClientInitInfo();
                    if (!rRet.Success) throw new Exception(rRet.RetMsg);

                    m_clientcallback = new SLCLIENT_CALLBACK(ClientCallback);
                    m_client_desktopcallback = new SLSESSION_CALLBACK(SessionCallback);
                    m_client_datacallback = new SLSESSION_CALLBACK(DataTransSessionCallback);
                    // The `as` cast yields null when csparam is some other CreateClientBaseParam
                    // subtype, and then every event raise below is skipped by its null check; a
                    // null csparam gets a fresh parameter object with no handlers.
                    CSParam = (csparam ?? new SRC_CreateClientParam()) as SRC_CreateClientParam;

                    // KeepAlive only guarantees these stay referenced up to this point; afterwards
                    // the static fields are what keep them alive.
                    GC.KeepAlive(m_clientcallback);
                    GC.KeepAlive(m_client_desktopcallback);
                    GC.KeepAlive(m_client_datacallback);
                    GC.KeepAlive(CSParam);

                    // The API is initialized before the client is created, and the client handle
                    // must exist before logging, callback registration and login can use it.
                    SRC_Slapi.SLInitialize();

                    m_client = SRC_Slapi.SLCreateClient();
                    try
                    {
                        //开启日志
                        var str_rdpwritelog = ConfigurationManager.AppSettings.Get("RdpWriteLog");
                        // A missing or blank RdpWriteLog setting counts as "False"; text
                        // Convert.ToBoolean cannot read, such as "yes", throws FormatException,
                        // which the inner catch logs without stopping initialization.
                        if (string.IsNullOrWhiteSpace(str_rdpwritelog)) str_rdpwritelog = false.ToString();
                        if (Convert.ToBoolean(str_rdpwritelog))
                        {
                            // Logs go under the application base directory in Log4rdp\Client\ plus
                            // an eight-digit yyyyMMdd folder for the current day, created on first
                            // use, so each day's runs share one folder.
                            var logpath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log4rdp\Client\" + DateTime.Now.ToString("yyyyMMdd"));
                            if (!System.IO.Directory.Exists(logpath)) System.IO.Directory.CreateDirectory(logpath);
                            SRC_Slapi.SLOpenClientLog(m_client, logpath);//打开调试日志
                        }
                    }
                    catch (Exception ex)
                    {
                        CYSAVEX.Common.LogHelper.WriteParmLog(ex, @"远程桌面【被控端】开启日志失败", LogHelper.LogType.DEBUGTOOL);
                    }

                    // The client callback is registered before login so login and connection
                    // results can reach ClientCallback; 10 is the custom value tied to this
                    // registration.
                    if (!SRC_Slapi.SLSetClientCallback(m_client, m_clientcallback, 10))
                        throw new Exception(@"被控端设置回调函数失败");

                    // The login type picks the call: OpenId passes the id and key with an empty
                    // string and false, any other type uses the license call; a false return from
                    // either aborts to the catch block.
                    if (rRet.Result.logintype == LoginType.OpenId)
                    {
                        if (!SRC_Slapi.SLClientLoginWithOpenID(m_client, rRet.Result.id, rRet.Result.key, "", false))
                            throw new Exception(@"被控制端登录服务器失败");
                    }
                    else
                    {
                        if (!SRC_Slapi.SLClientLoginWithLicense(m_client, rRet.Result.id, rRet.Result.key))
                            throw new Exception(@"被控制端登录服务器失败");
                    }
                }
                catch (Exception ex)
                {
                    // m_client may still be 0 here if the failure happened before SLCreateClient
                    // returned, and that is the value the failure event carries.
                    CYSAVEX.Common.LogHelper.WriteParmLog(ex, @"远程桌面【被控端】初始化失败", LogHelper.LogType.DEBUGTOOL);
                    if (CSParam != null && CSParam.ES_SLCLIENT_ONCONNECTFAIL != null)
                        CSParam.ES_SLCLIENT_ONCONNECTFAIL(m_client, new SRC_EventArgs(m_client, null, ex.Message));
                }
            });
        }

        //卸载被控端初始化
        public void RdpCSUninit()
        {
            // Teardown runs on a pool task in the reverse order of RdpCSInit, client first and
            // then the API environment; this method destroys no sessions itself and raises no
            // events, and failures are only logged.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    //销毁【客户端】
                    if (m_client >= 0) SRC_Slapi.SLDestroyClient(m_client);
                    // 退出SLAPI环境
                    SRC_Slapi.SLUninitialize();
                }
                catch (Exception ex)
                {
                    CYSAVEX.Common.LogHelper.WriteParmLog(ex, @"远程桌面【被控端】卸载【退出SLAPI环境】失败", LogHelper.LogType.DEBUGTOOL);
                }
            });
        }

        #region 【被控端】创建会话
        //【被控端】创建会话
        public void RdpCSCreateSession()
        {
            // Creates the desktop session on the existing client, reads its name as an ANSI string
            // and registers SessionCallback for it; the name is what ES_SLSESSION_ONCREATE
            // receives, while any failure raises ES_SLSESSION_ONCREATEFAIL with the exception
            // message.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    m_client_desktopSession = SRC_Slapi.SLCreateClientSession(m_client, ESLSessionType.eSLSessionType_Desktop);
                    var name_ptr = SRC_Slapi.SLGetClientSessionName(m_client, m_client_desktopSession);
                    var name = Marshal.PtrToStringAnsi(name_ptr);
                    //设置会话观察回调
                    var session_callback = new SLSESSION_CALLBACK_PROP();
                    session_callback.pfnCallback = m_client_desktopcallback;
                    // nCustom 20 differs from the client callback's 10 and the data session's 30;
                    // SessionCallback passes whatever custom value it receives on into the event
                    // args.
                    session_callback.nCustom = (uint)20;
                    // The option structure is marshalled into unmanaged memory sized by
                    // Marshal.SizeOf and passed with that size narrowed to ushort; the buffer is
                    // freed right after the call, before the result is checked, so it is released
                    // on success and failure alike.
                    var session_callback_in = Marshal.AllocHGlobal(Marshal.SizeOf(session_callback));
                    Marshal.StructureToPtr(session_callback, session_callback_in, true);
                    var result_session_callback = SRC_Slapi.SLSetClientSessionOpt(m_client, m_client_desktopSession, ESLSessionOpt.eSLSessionOpt_callback, session_callback_in, (ushort)Marshal.SizeOf(session_callback));
                    Marshal.FreeHGlobal(session_callback_in);
                    if (!result_session_callback)
                    {
                        throw new Exception("设置会话回调失败");
                    }
                    if (CSParam != null && CSParam.ES_SLSESSION_ONCREATE != null)
                        CSParam.ES_SLSESSION_ONCREATE(m_client, new SRC_EventArgs(m_client, m_client_desktopSession, name));
                }
                catch (Exception ex)
                {
                    CYSAVEX.Common.LogHelper.WriteParmLog(ex, @"远程桌面【被控端】创建会话失败", LogHelper.LogType.DEBUGTOOL);
                    if (CSParam != null && CSParam.ES_SLSESSION_ONCREATEFAIL != null)
                        CSParam.ES_SLSESSION_ONCREATEFAIL(m_client, new SRC_EventArgs(m_client, m_client_desktopSession, ex.Message));
                }
            });
        }
        #endregion

        #region 【被控端】销毁会话
        // 销毁桌面会话
        public void RdpCSDestroySession()
        {
            // Destroys the handle last stored by RdpCSCreateSession and raises
            // ES_SLSESSION_ONDESTROY with it; the field keeps the old id afterwards, so the event
            // and any later call still see it.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (m_client_desktopSession >= 0) SRC_Slapi.SLDestroyClientSession(m_client, m_client_desktopSession);
                    if (CSParam != null && CSParam.ES_SLSESSION_ONDESTROY != null)
                        CSParam.ES_SLSESSION_ONDESTROY(m_client, new SRC_EventArgs(m_client, m_client_desktopSession, null));
                }
                catch (Exception ex)
                {
                    CYSAVEX.Common.LogHelper.WriteParmLog(ex, @"远程桌面【被控端】销毁会话失败", LogHelper.LogType.DEBUGTOOL);
                    if (CSParam != null && CSParam.ES_SLSESSION_ONDESTROYFAIL != null)
                        CSParam.ES_SLSESSION_ONDESTROYFAIL(m_client, new SRC_EventArgs(m_client, m_client_desktopSession, ex.Message));
                }
            });
        }
        #endregion

        // 取消远程控制
        public void RdpCSCancelRequest()
        {
            // Tears down in dependency order, desktop session, then client, then the API
            // environment; like RdpCSUninit it raises no events and only logs failures.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    //销毁会话
                    if (m_client_desktopSession >= 0) SRC_Slapi.SLDestroyClientSession(m_client, m_client_desktopSession);
                    //销毁【客户端】
                    if (m_client >= 0) SRC_Slapi.SLDestroyClient(m_client);
                    // 退出SLAPI环境
                    SRC_Slapi.SLUninitialize();
                }
                catch (Exception ex)
                {
                    CYSAVEX.Common.LogHelper.WriteParmLog(ex, @"远程桌面【被控端】取消远程控制失败", LogHelper.LogType.DEBUGTOOL);
                }
            });
        }
        #region  数据会话
        /// <summary>
        /// Mirrors RdpCSCreateSession for a data-transfer session: the handle goes in
        /// m_client_dataTransSession, DataTransSessionCallback is registered with nCustom 30, and
        /// the ES_SLDATASESSION_* create events are raised.
        /// </summary>
        public void RdpCSCreateDataSession()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    m_client_dataTransSession = SRC_Slapi.SLCreateClientSession(m_client, ESLSessionType.eSLSessionType_DataTrans);
                    var name_ptr = SRC_Slapi.SLGetClientSessionName(m_client, m_client_dataTransSession);
                    var name = Marshal.PtrToStringAnsi(name_ptr);
                    //设置会话观察回调
                    var session_callback = new SLSESSION_CALLBACK_PROP();
                    session_callback.pfnCallback = m_client_datacallback;
                    session_callback.nCustom = (uint)30;
                    var session_callback_in = Marshal.AllocHGlobal(Marshal.SizeOf(session_callback));
                    Marshal.StructureToPtr(session_callback, session_callback_in, true);
                    var result_session_callback = SRC_Slapi.SLSetClientSessionOpt(m_client, m_client_dataTransSession, ESLSessionOpt.eSLSessionOpt_callback, session_callback_in, (ushort)Marshal.SizeOf(session_callback));
                    Marshal.FreeHGlobal(session_callback_in);
                    if (!result_session_callback)
                    {
                        throw new Exception("设置数据会话回调失败");
                    }
                    if (CSParam != null && CSParam.ES_SLDATASESSION_ONCREATE != null)
                        CSParam.ES_SLDATASESSION_ONCREATE(m_client, new SRC_EventArgs(m_client, m_client_dataTransSession, name));
                }
                catch (Exception ex)
                {
                    CYSAVEX.Common.LogHelper.WriteParmLog(ex, @"远程桌面【被控端】创建数据会话失败", LogHelper.LogType.DEBUGTOOL);
                    if (CSParam != null && CSParam.ES_SLDATASESSION_ONCREATEFAIL != null)
                        CSParam.ES_SLDATASESSION_ONCREATEFAIL(m_client, new SRC_EventArgs(m_client, m_client_dataTransSession, ex.Message));
                }
            });
        }

        /// <summary>
        /// Destroys m_client_dataTransSession and raises ES_SLDATASESSION_ONDESTROY; as with the
        /// desktop session the stored handle is not cleared.
        /// </summary>
        public void RdpCSDestroyDataSession()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (m_client_dataTransSession >= 0) SRC_Slapi.SLDestroyClientSession(m_client, m_client_dataTransSession);
                    if (CSParam != null && CSParam.ES_SLDATASESSION_ONDESTROY != null)
                        CSParam.ES_SLDATASESSION_ONDESTROY(m_client, new SRC_EventArgs(m_client, m_client_dataTransSession, null));
                }
                catch (Exception ex)
                {
                    CYSAVEX.Common.LogHelper.WriteParmLog(ex, @"远程桌面【被控端】销毁数据会话失败", LogHelper.LogType.DEBUGTOOL);
                    if (CSParam != null && CSParam.ES_SLDATASESSION_ONDESTROYFAIL != null)
                        CSParam.ES_SLDATASESSION_ONDESTROYFAIL(m_client, new SRC_EventArgs(m_client, m_client_dataTransSession, ex.Message));
                }
            });
        }
        #endregion

        #region  声音会话
        /// <summary>
        /// Creates a sound session but registers no session callback for it, so its connects and
        /// disconnects raise no events here; the only option set is eSLSessionOpt_deviceSource with
        /// a null pointer and length 1, and a false return from that call raises
        /// ES_SLSOUNDSESSION_ONCREATEFAIL.
        /// </summary>
        public void RdpCSCreateSoundSession()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    m_client_soundSession = SRC_Slapi.SLCreateClientSession(m_client, ESLSessionType.eSLSessionType_Sound);
                    var name_ptr = SRC_Slapi.SLGetClientSessionName(m_client, m_client_soundSession);
                    var name = Marshal.PtrToStringAnsi(name_ptr);

                    var result_session_callback = SRC_Slapi.SLSetClientSessionOpt(m_client, m_client_soundSession, ESLSessionOpt.eSLSessionOpt_deviceSource, IntPtr.Zero, 1);
                    if (!result_session_callback)
                    {
                        throw new Exception("设置声音会话回调失败");
                    }
                    if (CSParam != null && CSParam.ES_SLSOUNDSESSION_ONCREATE != null)
                        CSParam.ES_SLSOUNDSESSION_ONCREATE(m_client, new SRC_EventArgs(m_client, m_client_soundSession, name));
                }
                catch (Exception ex)
                {
                    CYSAVEX.Common.LogHelper.WriteParmLog(ex, @"远程桌面【被控端】创建声音会话失败", LogHelper.LogType.DEBUGTOOL);
                    if (CSParam != null && CSParam.ES_SLSOUNDSESSION_ONCREATEFAIL != null)
                        CSParam.ES_SLSOUNDSESSION_ONCREATEFAIL(m_client, new SRC_EventArgs(m_client, m_client_soundSession, ex.Message));
                }
            });
        }

        /// <summary>
        /// Destroys m_client_soundSession and raises ES_SLSOUNDSESSION_ONDESTROY with that handle.
        /// </summary>
        public void RdpCSDestroySoundSession()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (m_client_soundSession >= 0) SRC_Slapi.SLDestroyClientSession(m_client, m_client_soundSession);
                    if (CSParam != null && CSParam.ES_SLSOUNDSESSION_ONDESTROY != null)
                        CSParam.ES_SLSOUNDSESSION_ONDESTROY(m_client, new SRC_EventArgs(m_client, m_client_soundSession, null));
                }
                catch (Exception ex)
                {
                    CYSAVEX.Common.LogHelper.WriteParmLog(ex, @"远程桌面【被控端】销毁声音会话失败", LogHelper.LogType.DEBUGTOOL);
                    if (CSParam != null && CSParam.ES_SLSOUNDSESSION_ONDESTROYFAIL != null)
                        CSParam.ES_SLSOUNDSESSION_ONDESTROYFAIL(m_client, new SRC_EventArgs(m_client, m_client_soundSession, ex.Message));
                }
            });
        }
        #endregion
        #endregion

        #region 【被控端】callbacks
        // 客户端回调函数
        void ClientCallback(UInt32 client_, SLCLIENT_EVENT event_, UInt32 custom)
        {
            // Called from native code with the custom value given at registration; the work moves
            // to a pool task so the native caller returns at once, which also means handlers run
            // on pool threads and may run out of order. Events other than the four below are
            // ignored.
            Task.Factory.StartNew(() =>
            {
                switch (event_)
                {
                    case SLCLIENT_EVENT.SLCLIENT_EVENT_ONCONNECT:
                        {
                            if (CSParam != null && CSParam.ES_SLCLIENT_ONCONNECT != null)
                                CSParam.ES_SLCLIENT_ONCONNECT(client_, new SRC_EventArgs(client_, null, custom));
                            break;
                        }
                    case SLCLIENT_EVENT.SLCLIENT_EVENT_ONDISCONNECT:
                        {
                            if (CSParam != null && CSParam.ES_SLCLIENT_ONDISCONNECT != null)
                                CSParam.ES_SLCLIENT_ONDISCONNECT(client_, new SRC_EventArgs(client_, null, custom));
                            break;
                        }
                    case SLCLIENT_EVENT.SLCLIENT_EVENT_ONLOGIN:
                        {
                            // Only the login event carries text, the client's address read from
                            // native memory as an ANSI string; the other three pass the custom
                            // value instead.
                            var address_ptr = SRC_Slapi.SLGetClientAddress(client_);
                            if (CSParam != null && CSParam.ES_SLCLIENT_ONLOGIN != null)
                                CSParam.ES_SLCLIENT_ONLOGIN(client_, new SRC_EventArgs(client_, null, Marshal.PtrToStringAnsi(address_ptr)));
                            break;
                        }
                    case SLCLIENT_EVENT.SLCLIENT_EVENT_ONLOGINFAIL:
                        {
                            if (CSParam != null && CSParam.ES_SLCLIENT_ONLOGINFAIL != null)
                                CSParam.ES_SLCLIENT_ONLOGINFAIL(client_, new SRC_EventArgs(client_, null, custom));
                            break;
                        }
                }
            });
        }

        //【被控端】桌面会话
        void SessionCallback(UInt32 session_, ESLSessionEvent event_, string customdata, uint custom)
        {
            // Relays desktop session connect and disconnect to CSParam on a pool task; the sender
            // is always m_client, session_ names the session, customdata is not used and any other
            // event is dropped.
            Task.Factory.StartNew(() =>
            {
                switch (event_)
                {
                    case ESLSessionEvent.eSLSessionEvent_OnConnected:
                        {
                            if (CSParam != null && CSParam.ES_SLSESSION_ONCONNECTED != null)
                                CSParam.ES_SLSESSION_ONCONNECTED(m_client, new SRC_EventArgs(m_client, session_, custom));
                            break;
                        }
                    case ESLSessionEvent.eSLSessionEvent_OnDisconnected:
                        {
                            if (CSParam != null && CSParam.ES_SLSESSION_ONDISCONNECTED != null)
                                CSParam.ES_SLSESSION_ONDISCONNECTED(m_client, new SRC_EventArgs(m_client, session_, custom));
                            break;
                        }
                }
            });
        }

        //【被控端】数据传输
        void DataTransSessionCallback(UInt32 session_, ESLSessionEvent event_, string customdata, uint custom)
        {
            // Same relay as SessionCallback, but to the ES_SLDATASESSION_* delegates for the
            // data-transfer session.
            Task.Factory.StartNew(() =>
            {
                switch (event_)
                {
                    case ESLSessionEvent.eSLSessionEvent_OnConnected:
                        {
                            if (CSParam != null && CSParam.ES_SLDATASESSION_ONCONNECTED != null)
                                CSParam.ES_SLDATASESSION_ONCONNECTED(m_client, new SRC_EventArgs(m_client, session_, custom));
                            break;
                        }
                    case ESLSessionEvent.eSLSessionEvent_OnDisconnected:
                        {
                            if (CSParam != null && CSParam.ES_SLDATASESSION_ONDISCONNECTED != null)
                                CSParam.ES_SLDATASESSION_ONDISCONNECTED(m_client, new SRC_EventArgs(m_client, session_, custom));
                            break;
                        }
                }
            });
        }
        #endregion

        #region 【主控端】actions
        /// <summary>
        /// Native remote handle from SLCreateRemote in RdpCCInit, shared by every desktop session
        /// that RdpCCCreateSession opens.
        /// </summary>
        static uint m_remote;
        /// <summary>
        /// The remote callback last registered, held in a static field as the client callbacks are.
        /// </summary>
        static SLREMOTE_CALLBACK m_remotecallback;
        /// <summary>
        /// Maps customer id to a two-element array: element 0 is the boxed uint session id, element
        /// 1 the SRC_Desktop_Window, or null once the window is being closed. Entries are replaced
        /// as whole new arrays, never edited in place.
        /// </summary>
        static ConcurrentDictionary<string, Array> rdpDict = new ConcurrentDictionary<string, Array>(); //key customid  list<sessionid,window>
        /// <summary>
        /// Reverse map from session id to customer id; the remote callback uses it to find the
        /// customer and ignores ids missing here, so both maps are filled and emptied together.
        /// </summary>
        static ConcurrentDictionary<uint, string> idDict = new ConcurrentDictionary<uint, string>();//key sessionId value customid

        /// <summary>
        /// Unlike the CS side this runs synchronously on the caller's thread: initialize the API,
        /// create the remote, then optionally open a log; a logging failure is only logged, while
        /// any other failure is logged and rethrown to the caller.
        /// </summary>
        public void RdpCCInit()
        {
            try
            {
                // 初始化SLAPI环境
                SRC_Slapi.SLInitialize();
                // 创建【主控端】
                m_remote = SRC_Slapi.SLCreateRemote();
                try
                {
                    //开启日志
                    var str_rdpwritelog = ConfigurationManager.AppSettings.Get("RdpWriteLog");
                    if (string.IsNullOrWhiteSpace(str_rdpwritelog)) str_rdpwritelog = false.ToString();
                    if (Convert.ToBoolean(str_rdpwritelog))
                    {
                        // Same daily-folder scheme as the client log, under Log4rdp\Remote\
                        // instead.
                        var logpath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, @"Log4rdp\Remote\" + System.DateTime.Now.ToString("yyyyMMdd"));
                        if (!System.IO.Directory.Exists(logpath)) System.IO.Directory.CreateDirectory(logpath);
                        SRC_Slapi.SLOpenRemoteLog(m_remote, logpath); //打开调试日志
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteParmLog(ex, @"远程桌面【主控端】开启日志失败", LogHelper.LogType.DEBUGTOOL);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, @"远程桌面【主控端】初始化失败", LogHelper.LogType.DEBUGTOOL);
                throw ex;
            }
        }

        public void RdpCCInit(CreateRemoteBaseParam ccparam)
        {
        }

        //卸载主控端初始化
        public void RdpCCUninit()
        {
            // On a pool task, destroys the session in element 0 of each rdpDict entry, then the
            // remote, then the API environment; the two maps keep their entries.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    //释放掉我们的session
                    CollectionUtility.ExcuteForeach(rdpDict, p =>
                    {
                        // Each entry has its own try, so a bad entry, such as an element 0 that is
                        // not a boxed uint, is skipped without stopping the teardown of the rest.
                        try
                        {
                            var sessionid = (uint)p.Value.GetValue(0);
                            if (sessionid >= 0) SRC_Slapi.SLDestroyRemoteSession(m_remote, sessionid);
                        }
                        catch { }
                    });
                    //销毁【主控端】
                    if (m_remote >= 0) SRC_Slapi.SLDestroyRemote(m_remote);
                    // 退出SLAPI环境
                    SRC_Slapi.SLUninitialize();
                }
                catch (Exception ex)
                {
                    CYSAVEX.Common.LogHelper.WriteParmLog(ex, @"远程桌面【主控端】卸载【退出SLAPI环境】失败", LogHelper.LogType.DEBUGTOOL);
                }
            });
        }

        #region 【主控端】创建会话
        //【远程桌面】创建会话
        public void RdpCCCreateSession(CreateRemoteBaseParam ccparam)
        {
            // Each desktop session gets its own thread, set to STA before Start as WPF windows
            // require, and that thread stays inside Dispatcher.Run until its window closes.
            var request_thread = new System.Threading.Thread(() =>
            {
                // Starts at 0 and is set once the empty session exists; the failure event and the
                // callback's own-session test both read this per-call value.
                uint m_remote_desktopSession = 0;
                // As on the CS side, a parameter of another subtype becomes null through the `as`
                // cast, and a null one becomes a handler-less default.
                var CCParam = (ccparam ?? new SRC_CreateRemoteParam()) as SRC_CreateRemoteParam;
                try
                {
                    // The remote callback is built per call and captures this call's CCParam and
                    // session id; it finds the customer through idDict, so it can serve any
                    // session listed there, but its events always go to this call's handlers.
                    SLREMOTE_CALLBACK remotecallback = ((remote_, session_, event_, custom) =>
                    {
                        Task.Factory.StartNew(() =>
                        {
                            // Sessions already removed from idDict, or never added, are ignored,
                            // so a second disconnect for the same session does nothing.
                            if (!idDict.ContainsKey(session_)) return;
                            string custid = idDict[session_];
                            switch (event_)
                            {
                                case SLREMOTE_EVENT.SLREMOTE_EVENT_ONCONNECT:
                                    {
                                        if (CCParam != null && CCParam.ES_SLREMOTE_ONCONNECT != null)
                                            CCParam.ES_SLREMOTE_ONCONNECT(remote_, new SRC_EventArgs(remote_, session_, custid));
                                        break;
                                    }
                                // Connect failure and disconnect share one path: read the last
                                // native error and its description, close the window if one is
                                // still recorded, remove the session from both maps and raise
                                // ES_SLREMOTE_ONDISCONNECT.
                                case SLREMOTE_EVENT.SLREMOTE_EVENT_ONCONNECTFAIL:
                                case SLREMOTE_EVENT.SLREMOTE_EVENT_ONDISCONNECT:
                                    {
                                        var errorcode = SRC_Slapi.SLGetLastError();
                                        var slpainterr = SRC_Slapi.SLGetErrorDesc(errorcode);
                                        var errormsg = Marshal.PtrToStringAnsi(slpainterr);
                                        string msg = string.Format("错误码{0}({1})", errorcode, errormsg);
                                        if (session_ == m_remote_desktopSession)
                                            msg = string.Format("桌面会话断开连接-错误码{0}({1})", errorcode, errormsg);

                                        //这样做是为了避免页面Session状态为空情况
                                        var temp_m_desktop_window = rdpDict[custid].GetValue(1) as System.Windows.Window;
                                        if (temp_m_desktop_window != null)
                                        {
                                            // The entry is swapped to a null window before
                                            // closing, so RdpCCCancelRequest or a repeat event
                                            // finds no window and does not close it again.
                                            rdpDict[custid] = new object[] { session_, null };
                                            // Close must run on the window's own STA thread, so it
                                            // is sent there with Dispatcher.Invoke, which blocks
                                            // this pool task until it finishes; closing then ends
                                            // that thread's Dispatcher.Run through the Closed
                                            // handler added below.
                                            temp_m_desktop_window.Dispatcher.Invoke(new Action(() =>
                                            {
                                                try
                                                {
                                                    temp_m_desktop_window.Close();
                                                    temp_m_desktop_window = null;
                                                }
                                                catch (Exception ex)
                                                {
                                                    CYSAVEX.Common.LogHelper.WriteParmLog(ex, @"远程桌面【主控端】取消远程控制失败", LogHelper.LogType.DEBUGTOOL);
                                                }
                                            }), null);
                                        }
                                        rdpDict.TryRemove(custid, out _);
                                        idDict.TryRemove(session_, out _);
                                        if (CCParam != null && CCParam.ES_SLREMOTE_ONDISCONNECT != null)
                                            CCParam.ES_SLREMOTE_ONDISCONNECT(remote_, new SRC_EventArgs(remote_, session_, custid));

                                        break;
                                    }
                            }
                        });
                    });
                    SLSESSION_CALLBACK remotedatacallback = RemoteDataTransSessionCallback;
                    // Only the newest callback is kept in the static field; the local reference is
                    // what SLSetRemoteCallback receives.
                    m_remotecallback = remotecallback;
                    GC.KeepAlive(remotecallback);
                    GC.KeepAlive(remotedatacallback);
                    GC.KeepAlive(CCParam);

                    // 设置远程回调函数
                    if (!SRC_Slapi.SLSetRemoteCallback(m_remote, remotecallback, 10))
                        throw new Exception("主控端设置回调函数失败");

                    m_remote_desktopSession = SRC_Slapi.SLCreateRemoteEmptySession(m_remote, ESLSessionType.eSLSessionType_Desktop);
                    // The handle is unsigned, so failure is detected through its signed view:
                    // 0xFFFFFFFF becomes -1 and is rejected, while 5 stays 5 and passes.
                    if ((int)m_remote_desktopSession < 0) throw new Exception("创建远程桌面会话失败");
                    // 创建桌面窗口
                    SRC_Desktop_Window m_desktop_window = new SRC_Desktop_Window(m_remote, m_remote_desktopSession, () =>
                    {
                        // The action handed to SRC_Desktop_Window rewrites this customer's entry
                        // with the session id and a null window.
                        rdpDict[CCParam.custId] = new object[] { m_remote_desktopSession, null };
                    }, CCParam.custName, CCParam.icon);//icon
                    // Show comes before reading the handle because WindowInteropHelper.Handle is
                    // IntPtr.Zero until the window's native handle exists.
                    m_desktop_window.Show();
                    // Both maps are filled before the window option is set and the session
                    // connects, so callback events that fire during connect already find the
                    // customer id.
                    rdpDict[CCParam.custId] = new object[] { m_remote_desktopSession, m_desktop_window };
                    idDict[m_remote_desktopSession] = CCParam.custId;
                    // 设置桌面会话窗口属性（传入窗口的句柄）
                    IntPtr hWnd = new System.Windows.Interop.WindowInteropHelper(m_desktop_window).Handle;
                    // The HWND itself is passed as the pointer argument, with IntPtr.Size (8 in a
                    // 64-bit process, 4 in 32-bit) as the length.
                    bool bRet = SRC_Slapi.SLSetRemoteSessionOpt(m_remote, m_remote_desktopSession, ESLSessionOpt.eSLSessionOpt_window, hWnd, (ushort)IntPtr.Size);
                    if (!bRet)
                    {
                        // Failure here and after connect undoes the same steps: close the window,
                        // drop both map entries, then throw into the catch that raises
                        // ES_SLREMOTESESSION_ONCREATEFAIL.
                        m_desktop_window.Close();
                        rdpDict.TryRemove(CCParam.custId, out _);
                        idDict.TryRemove(m_remote_desktopSession, out _);
                        throw new Exception("设置远程桌面窗口失败");
                    }

                    // 连接远程桌面会话
                    bRet = SRC_Slapi.SLConnectRemoteSession(m_remote, m_remote_desktopSession, CCParam.pstrAddress, CCParam.pstrSession);
                    if (!bRet)
                    {
                        m_desktop_window.Close();
                        rdpDict.TryRemove(CCParam.custId, out _);
                        idDict.TryRemove(m_remote_desktopSession, out _);
                        throw new Exception("连接远程桌面失败");
                    }

                    m_desktop_window.Width = 800;
                    m_desktop_window.Height = 600;
                    // Closing the window exits every dispatcher frame on this thread, which
                    // returns Dispatcher.Run below and lets the thread end.
                    m_desktop_window.Closed += new EventHandler((d, k) => { System.Windows.Threading.Dispatcher.ExitAllFrames(); });
                    if (CCParam != null && CCParam.ES_SLREMOTESESSION_ONCREATE != null)
                    {
                        // The create event runs on a pool task so its handler cannot hold up this
                        // thread before it starts pumping messages.
                        Task.Factory.StartNew(() =>
                        {
                            CCParam.ES_SLREMOTESESSION_ONCREATE(m_remote, new SRC_EventArgs(m_remote, m_remote_desktopSession, CCParam.custId));
                        });
                    }
                    // Blocks this STA thread processing window messages until the Closed handler
                    // exits the frames.
                    System.Windows.Threading.Dispatcher.Run();
                }
                catch (Exception ex)
                {
                    // Failures before SLCreateRemoteEmptySession returns report session id 0.
                    CYSAVEX.Common.LogHelper.WriteParmLog(ex, @"远程桌面【主控端】创建会话失败", LogHelper.LogType.DEBUGTOOL);
                    if (CCParam != null && CCParam.ES_SLREMOTESESSION_ONCREATEFAIL != null)
                        CCParam.ES_SLREMOTESESSION_ONCREATEFAIL(m_remote, new SRC_EventArgs(m_remote, m_remote_desktopSession, CCParam.custId));
                }
            });
            request_thread.SetApartmentState(System.Threading.ApartmentState.STA);
            request_thread.Start();
        }
        public void RdpCCCreateSession(string pstrAddress, string pstrSession, Icon icon = null)
        {
        }
        #endregion

        #region 【主控端】销毁会话
        // 销毁桌面会话
        public void RdpCCDestroySession(string custid = "")
        {
        }
        #endregion

        // 取消远程控制
        public void RdpCCCancelRequest(string custid = "")
        {
            // Only closes the customer's window on its own dispatcher thread; a blank or unknown
            // custid does nothing, the session is not destroyed, and the entry stays in rdpDict
            // with a null window.
            Task.Factory.StartNew(() =>
            {
                if (string.IsNullOrWhiteSpace(custid)) return;
                if (rdpDict.ContainsKey(custid))
                {
                    // Element 0 is unboxed straight to uint, while element 1 is read with `as`, so
                    // a null or non-window value gives null and skips the close.
                    var m_remote_desktopSession_temp = (uint)rdpDict[custid].GetValue(0);
                    var m_desktop_window = (rdpDict[custid].GetValue(1) as System.Windows.Window);
                    if (m_desktop_window != null)
                    {
                        // Swapping in a null window first means a second cancel for the same
                        // customer finds no window and returns without closing again.
                        rdpDict[custid] = new object[] { m_remote_desktopSession_temp, null };
                        m_desktop_window.Dispatcher.Invoke(new Action(() =>
                        {
                            try
                            {
                                m_desktop_window.Close();
                                m_desktop_window = null;
                            }
                            catch (Exception ex)
                            {
                                CYSAVEX.Common.LogHelper.WriteParmLog(ex, @"远程桌面【主控端】取消远程控制失败", LogHelper.LogType.DEBUGTOOL);
                            }
                        }), null);
                    }
                }
            });
        }
        #endregion

        #region 【主控端】callbacks
        void RemoteCallback(UInt32 remote_, UInt32 session_, SLREMOTE_EVENT event_, uint custom)
        {

        }

        void RemoteDataTransSessionCallback(UInt32 session_, ESLSessionEvent event_, string customdata, uint custom)
        {

        }
        #endregion

        System.Threading.Tasks.Task<object> RunWindowAsync()
        {
            var tcs = new TaskCompletionSource<object>();

            return tcs.Task;
        }
    }
}
