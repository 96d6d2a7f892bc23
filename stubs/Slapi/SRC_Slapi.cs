// Stand-in for SRC_Slapi, the binding of the native remote-desktop library (SLAPI) that SRC_Rdp
// calls. The native library and its relay service are a device that cannot be had here: this
// class keeps the handles and sessions in memory and calls the registered callbacks on a pool
// thread, as the native library does. A login with an empty id or key fails (ONLOGINFAIL); a
// good one answers ONLOGIN, and SLGetClientAddress then gives the client's address. A remote
// session connects only to a client session of this process with the same address and name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace CYSAVEX.MelvoTor.RDModule
{
    public static class SRC_Slapi
    {
        private class Client
        {
            public SLCLIENT_CALLBACK Callback;
            public uint Custom;
            public string Address;
            public Dictionary<uint, string> Sessions = new Dictionary<uint, string>();
            public Dictionary<uint, SLSESSION_CALLBACK_PROP> SessionCallbacks = new Dictionary<uint, SLSESSION_CALLBACK_PROP>();
        }

        private class Remote
        {
            public SLREMOTE_CALLBACK Callback;
            public uint Custom;
            public HashSet<uint> Sessions = new HashSet<uint>();
        }

        private static readonly object lockObj = new object();
        private static bool initialized;
        private static uint lastHandle;
        private static SLERRCODE lastError;
        private static readonly Dictionary<uint, Client> clients = new Dictionary<uint, Client>();
        private static readonly Dictionary<uint, Remote> remotes = new Dictionary<uint, Remote>();

        public static bool SLInitialize()
        {
            lock (lockObj) initialized = true;
            return true;
        }

        public static bool SLUninitialize()
        {
            lock (lockObj)
            {
                initialized = false;
                clients.Clear();
                remotes.Clear();
            }
            return true;
        }

        public static SLERRCODE SLGetLastError()
        {
            return lastError;
        }

        public static IntPtr SLGetErrorDesc(SLERRCODE code)
        {
            return Marshal.StringToHGlobalAnsi(code.ToString());
        }

        #region 被控端
        public static uint SLCreateClient()
        {
            lock (lockObj)
            {
                if (!Check(initialized, SLERRCODE.SLERRCODE_UNINITIALIZED)) return 0;
                clients[++lastHandle] = new Client();
                return lastHandle;
            }
        }

        public static bool SLDestroyClient(uint client)
        {
            lock (lockObj) return Check(clients.Remove(client), SLERRCODE.SLERRCODE_ARGS);
        }

        public static bool SLOpenClientLog(uint client, string path)
        {
            lock (lockObj) return Check(clients.ContainsKey(client), SLERRCODE.SLERRCODE_ARGS);
        }

        public static bool SLSetClientCallback(uint client, SLCLIENT_CALLBACK callback, uint custom)
        {
            lock (lockObj)
            {
                Client c;
                if (!Check(clients.TryGetValue(client, out c), SLERRCODE.SLERRCODE_ARGS)) return false;
                c.Callback = callback;
                c.Custom = custom;
                return true;
            }
        }

        public static bool SLClientLoginWithOpenID(uint client, string openId, string key, string server, bool secure)
        {
            return Login(client, openId, key);
        }

        public static bool SLClientLoginWithLicense(uint client, string id, string key)
        {
            return Login(client, id, key);
        }

        private static bool Login(uint client, string id, string key)
        {
            Client c;
            lock (lockObj)
            {
                if (!Check(clients.TryGetValue(client, out c), SLERRCODE.SLERRCODE_ARGS)) return false;
                bool ok = Check(!string.IsNullOrWhiteSpace(id) && !string.IsNullOrWhiteSpace(key), SLERRCODE.SLERRCODE_CONNECT_FAILED);
                c.Address = ok ? id + "@" + Environment.MachineName : null;
            }
            Raise(() => c.Callback?.Invoke(client, c.Address != null ? SLCLIENT_EVENT.SLCLIENT_EVENT_ONLOGIN : SLCLIENT_EVENT.SLCLIENT_EVENT_ONLOGINFAIL, c.Custom));
            return true;
        }

        public static IntPtr SLGetClientAddress(uint client)
        {
            lock (lockObj)
            {
                Client c;
                return clients.TryGetValue(client, out c) && c.Address != null ? Marshal.StringToHGlobalAnsi(c.Address) : IntPtr.Zero;
            }
        }

        public static uint SLCreateClientSession(uint client, ESLSessionType type)
        {
            lock (lockObj)
            {
                Client c;
                if (!Check(clients.TryGetValue(client, out c) && c.Address != null, SLERRCODE.SLERRCODE_UNINITIALIZED)) return 0;
                c.Sessions[++lastHandle] = Guid.NewGuid().ToString("N").Substring(0, 12);
                return lastHandle;
            }
        }

        public static IntPtr SLGetClientSessionName(uint client, uint session)
        {
            lock (lockObj)
            {
                Client c;
                string name = null;
                if (!Check(clients.TryGetValue(client, out c) && c.Sessions.TryGetValue(session, out name), SLERRCODE.SLERRCODE_SESSION_NOTEXIST))
                    return IntPtr.Zero;
                return Marshal.StringToHGlobalAnsi(name);
            }
        }

        public static bool SLSetClientSessionOpt(uint client, uint session, ESLSessionOpt opt, IntPtr value, ushort size)
        {
            lock (lockObj)
            {
                Client c;
                if (!Check(clients.TryGetValue(client, out c) && c.Sessions.ContainsKey(session), SLERRCODE.SLERRCODE_SESSION_NOTEXIST))
                    return false;
                if (opt == ESLSessionOpt.eSLSessionOpt_callback)
                    c.SessionCallbacks[session] = (SLSESSION_CALLBACK_PROP)Marshal.PtrToStructure(value, typeof(SLSESSION_CALLBACK_PROP));
                return true;
            }
        }

        public static bool SLDestroyClientSession(uint client, uint session)
        {
            lock (lockObj)
            {
                Client c;
                return Check(clients.TryGetValue(client, out c) && c.Sessions.Remove(session), SLERRCODE.SLERRCODE_SESSION_NOTEXIST);
            }
        }
        #endregion

        #region 主控端
        public static uint SLCreateRemote()
        {
            lock (lockObj)
            {
                if (!Check(initialized, SLERRCODE.SLERRCODE_UNINITIALIZED)) return 0;
                remotes[++lastHandle] = new Remote();
                return lastHandle;
            }
        }

        public static bool SLDestroyRemote(uint remote)
        {
            lock (lockObj) return Check(remotes.Remove(remote), SLERRCODE.SLERRCODE_ARGS);
        }

        public static bool SLOpenRemoteLog(uint remote, string path)
        {
            lock (lockObj) return Check(remotes.ContainsKey(remote), SLERRCODE.SLERRCODE_ARGS);
        }

        public static bool SLSetRemoteCallback(uint remote, SLREMOTE_CALLBACK callback, uint custom)
        {
            lock (lockObj)
            {
                Remote r;
                if (!Check(remotes.TryGetValue(remote, out r), SLERRCODE.SLERRCODE_ARGS)) return false;
                r.Callback = callback;
                r.Custom = custom;
                return true;
            }
        }

        public static uint SLCreateRemoteEmptySession(uint remote, ESLSessionType type)
        {
            lock (lockObj)
            {
                Remote r;
                if (!Check(remotes.TryGetValue(remote, out r), SLERRCODE.SLERRCODE_ARGS)) return 0;
                r.Sessions.Add(++lastHandle);
                return lastHandle;
            }
        }

        public static bool SLSetRemoteSessionOpt(uint remote, uint session, ESLSessionOpt opt, IntPtr value, ushort size)
        {
            lock (lockObj)
            {
                Remote r;
                return Check(remotes.TryGetValue(remote, out r) && r.Sessions.Contains(session), SLERRCODE.SLERRCODE_SESSION_NOTEXIST);
            }
        }

        public static bool SLSetDesktopSessionPos(uint remote, uint session, int x, int y, int width, int height)
        {
            return SLSetRemoteSessionOpt(remote, session, ESLSessionOpt.eSLSessionOpt_window, IntPtr.Zero, 0);
        }

        /// <summary>
        /// 连接被控端会话：地址与会话名须对应本进程中已登录客户端的一个会话
        /// </summary>
        public static bool SLConnectRemoteSession(uint remote, uint session, string address, string sessionName)
        {
            Remote r;
            SLSESSION_CALLBACK_PROP target = default(SLSESSION_CALLBACK_PROP);
            uint targetSession = 0;
            lock (lockObj)
            {
                if (!Check(remotes.TryGetValue(remote, out r) && r.Sessions.Contains(session), SLERRCODE.SLERRCODE_SESSION_NOTEXIST))
                    return false;
                var c = clients.Values.FirstOrDefault(p => p.Address == address);
                if (c != null)
                    targetSession = c.Sessions.FirstOrDefault(p => p.Value == sessionName).Key;
                if (c == null || targetSession == 0 || !c.SessionCallbacks.TryGetValue(targetSession, out target))
                    targetSession = 0;
                Check(targetSession != 0, SLERRCODE.SLERRCODE_CONNECT_FAILED);
            }
            Raise(() =>
            {
                if (targetSession != 0 && target.pfnCallback != null)
                    target.pfnCallback(targetSession, ESLSessionEvent.eSLSessionEvent_OnConnected, null, target.nCustom);
                r.Callback?.Invoke(remote, session, targetSession != 0 ? SLREMOTE_EVENT.SLREMOTE_EVENT_ONCONNECT : SLREMOTE_EVENT.SLREMOTE_EVENT_ONCONNECTFAIL, r.Custom);
            });
            return true;
        }

        public static bool SLDestroyRemoteSession(uint remote, uint session)
        {
            lock (lockObj)
            {
                Remote r;
                return Check(remotes.TryGetValue(remote, out r) && r.Sessions.Remove(session), SLERRCODE.SLERRCODE_SESSION_NOTEXIST);
            }
        }
        #endregion

        /// <summary>
        /// 记录调用结果：失败时保存错误码，供SLGetLastError读取
        /// </summary>
        private static bool Check(bool ok, SLERRCODE error)
        {
            lastError = ok ? SLERRCODE.SLERRCODE_SUCCESSED : error;
            return ok;
        }

        private static void Raise(Action callback)
        {
            ThreadPool.QueueUserWorkItem(_ => callback());
        }
    }
}
