/*
 * Declares the managed shapes for interop with a native remote-desktop library. These are callback
 * delegate signatures for client, remote and session events, plus enums for events, session types,
 * options, desktop controls and commands, error codes and proxy kinds. It also declares sequential
 * ANSI structs whose fixed-size string fields are laid out inline. The delegates and SLPROXY_INFO
 * carry enum values as numbers, so reordering members would change what those numbers mean.
 */
using System.Runtime.InteropServices;
using CYSAVEX.MelvoTor.Model.Rdp;

namespace CYSAVEX.MelvoTor.RDModule
{
    #region RdpClient
    /*------------------------ define ---------------------------*/
    public delegate void SLCLIENT_CALLBACK(uint client, SLCLIENT_EVENT event_, uint custom);

    public enum SLCLIENT_EVENT
    {
        /// <summary>
        /// Implicitly numbered 0 to 5 in declaration order. The value arrives as event_ in
        /// SLCLIENT_CALLBACK, so inserting a member would shift every later one.
        /// </summary>
        SLCLIENT_EVENT_ONCONNECT,
        SLCLIENT_EVENT_ONDISCONNECT,
        SLCLIENT_EVENT_ONLOGIN,
        SLCLIENT_EVENT_ONLOGINFAIL,
        SLCLIENT_EVENT_ONCHANNELSFULL,
        SLCLIENT_EVENT_ONCHECKCFAIL
    }
    
    public enum SLCLIENT_UU_EVENT
    {
        SLCLIENT_UU_EVENT_ONUPGRADESTEP, //升级时调用回调function进度: custom:[1~100] - 表示进度
        SLCLIENT_UU_EVENT_ONSENDMOUSE,    //通知用户是否允许发送鼠标 custom: 1 允许 0 不允许
        SLCLIENT_UU_EVENT_ONSENDKEYBOARD //通知用户是否允许发送键盘 custom: 1 允许 0 不允许
    }

    public enum SLCLIENT_WOI_EVENT
    {
        SLCLIENT_WOI_EVENT_ONDISCOVER, // 当 upnp/bonjour 发现被控端时会有这个事件回调
        SLCLIENT_WOI_EVENT_ONBIND,       // 事件: manual code : 手动输入被控端生成的code
        SLCLIENT_WOI_EVENT_ONUNBIND    // 当 upnp/bonjour 失去被控端时会有这个事件回调
    }

    public enum ESLSessionType
    {
        /// <summary>
        /// Explicit values 0 to 12 pin each session type, so adding or moving a member cannot shift
        /// the others.
        /// </summary>
        eSLSessionType_Desktop = 0,
        eSLSessionType_File = 1,
        eSLSessionType_Cmd = 2,
        eSLSessionType_Sound = 3,
        eSLSessionType_DataTrans = 4,
        eSLSessionType_DesktopView = 5,
        eSLSessionType_Port = 6,
        eSLSessionType_FileTrans = 7,
        eSLSessionType_Camera = 8,
        eSLSessionType_Sysinfo = 9,
        eSLSessionType_Screenshots = 10,
        eSLSessionType_Permon = 11,
        eSLSessionType_Ssh = 12,
    }

    public enum ESLSessionOpt
    {
        /// <summary>
        /// Starts at 1, so default(ESLSessionOpt), which is 0, matches no named option.
        /// </summary>
        eSLSessionOpt_window = 1,
        eSLSessionOpt_callback = 2,
        eSLSessionOpt_deviceSource = 3,
        eSLSessionOpt_connected = 4,
        eSLSessionOpt_desktopctrl_listener = 5,
        eSLSessionOpt_ipport = 6,
        eSLSessionOpt_savepath = 7,
        eSLSessionOpt_desktoptype = 8,
        eSLSessionOpt_config = 9,
    }

    /// <summary>
    /// Sequential ANSI layout: a 4-byte uIndex followed by name, embedded inline as a 256-byte char
    /// array, for 260 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SLBASE_INFO
    {
        public uint uIndex;
        /// <summary>
        /// ByValTStr keeps a null terminator inside the 256 bytes, so at most 255 characters
        /// survive marshaling and longer names are truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string name;
    };

    /// <summary>
    /// Remote-side callback that carries both a remote handle and a session handle as uint, plus an
    /// SLREMOTE_EVENT value from 0 to 3.
    /// </summary>
    public delegate void SLREMOTE_CALLBACK(uint remote, uint session, SLREMOTE_EVENT event_, uint custom);

    public enum SLREMOTE_EVENT
    {
        SLREMOTE_EVENT_ONCONNECT,
        SLREMOTE_EVENT_ONDISCONNECT,
        SLREMOTE_EVENT_ONDISCONNECT_FOR_FULL,
        SLREMOTE_EVENT_ONCONNECTFAIL
    }

    public enum SLDesktopControlType
    {
        eSLDesktopControl_ALL = 0,
        eSLDesktopControl_SWITCH_SCREEN = 1,
        eSLDesktopControl_CHAT = 2,
        eSLDesktopControl_CAMERA = 3,
        eSLDesktopControl_FILE = 4,
        eSLDesktopControl_RECORD = 5,
        eSLDesktopControl_SCREENSHOT = 6,
        eSLDesktopControl_WHITE_BORAD = 7,
        eSLDesktopControl_MORE = 8,
        eSLDesktopControl_FULL_SCREEN = 9,
        eSLDesktopControl_SCREEN_ORIGINAL_SIZE = 10,
        eSLDesktopControl_DESKTOP_MODEL = 11,
        eSLDesktopControl_RESOLUTION = 12,
        eSLDesktopControl_SWITCH_SESSION = 13,
        eSLDesktopControl_SHORTCUT_KEY = 14,
        eSLDesktopControl_BLACKSCREEN_MODE = 15,
        eSLDesktopControl_FORBID_MOUSE_KEY = 16,
        eSLDesktopControl_SOUND = 17,
        eSLDesktopControl_SHORTCUT_CTRL = 18,
        eSLDesktopControl_SHORTCUT_LOCK = 19,
        eSLDesktopControl_SHORTCUT_LOGOUT = 20,
        eSLDesktopControl_SHORTCUT_RESTART = 21,
        eSLDesktopControl_SHORTCUT_SHUTDOWN = 22,
        eSLDesktopControl_SHORTCUT_EXPLORER = 23,
        eSLDesktopControl_SHORTCUT_TASKMGR = 24,
        eSLDesktopControl_SHORTCUT_CONSOLE = 25,
    }

    public enum SLDesktopCommandType
    {
        /// <summary>
        /// Command numbering differs from SLDesktopControlType. For example, CTRL is command 0 but
        /// control 18 (SHORTCUT_CTRL), so a value of one enum cannot simply be cast to the other.
        /// </summary>
        eSLDesktopCommand_CTRL = 0,
        eSLDesktopCommand_LOCK = 1,
        eSLDesktopCommand_LOGOUT = 2,
        eSLDesktopCommand_RESTART = 3,
        eSLDesktopCommand_SHUTDOWN = 4,
        eSLDesktopCommand_EXPLORER = 5,
        eSLDesktopCommand_TASKMGR = 6,
        eSLDesktopCommand_CONSOLE = 7,
        eSLDesktopCommand_WORK_MODEL = 8,
        eSLDesktopCommand_ENTERTAINMENT_MODEL = 9,
        eSLDesktopCommand_CHAT = 10,
        eSLDesktopCommand_SCREEN_ORIGINAL_SIZE = 11,
        eSLDesktopCommand_FULL_SCREEN = 12,
        eSLDesktopCommand_SOUND = 13,
        eSLDesktopCommand_FORBID_MOUSE_KEY = 14,
        eSLDesktopCommand_WHITE_BORAD = 15,
        eSLDesktopCommand_BLACKSCREEN_MODE = 16,
        eSLDesktopCommand_SWITCH_SCREEN = 17,
        eSLDesktopCommand_SWITCH_SESSION = 18,
        eSLDesktopCommand_RESOLUTION = 19,
        eSLDesktopCommand_PULL_DOWN_MENU = 20,
        eSLDesktopCommand_VOLUME_INCREASE = 21,
        eSLDesktopCommand_VOLUME_DECREASE = 22,
        eSLDesktopCommand_HOME_KEY = 23,
        eSLDesktopCommand_BACK_KEY = 24,
        eSLDesktopCommand_MENU_KEY = 25,
        eSLDesktopCommand_LOCK_SCREEN = 26,
    }

    public enum SLDesktopStateType
    {
        eSLDesktopState_SCREEN_ORIGINAL_SIZE = 0,
        eSLDesktopState_FULL_SCREEN = 1,
        eSLDesktopState_SOUND = 2,
        eSLDesktopState_FORBID_MOUSE_KEY = 3,
        eSLDesktopState_WHITE_BORAD = 4,
        eSLDesktopState_RESOLUTION = 5,
        eSLDesktopState_BLACKSCREEN_MODE = 6,
    }

    public enum SLDesktopDevType
    {
        eSLDesktopDev_SCREEN = 0,
        eSLDesktopDev_SESSION = 1,
        eSLDesktopDev_RESOLUTION = 2
    }

    /// <summary>
    /// The fixed inline strings take 20+10+20+20+200 = 270 bytes. type is a 4-byte int that default
    /// alignment places at offset 272, so the struct spans 276 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SLPROXY_INFO
    {
        /// <summary>
        /// Each ByValTStr field holds one character fewer than SizeConst: ip up to 19 characters,
        /// port up to 9, user and pwd 19 each, and domain 199.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string ip;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string port;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string user;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string pwd;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
        public string domain;

        /// <summary>
        /// Marshaled as its underlying int, using the explicit SLProxyType values 0 to 4.
        /// </summary>
        public SLProxyType type;
    }

    public enum SLERRCODE
    {
        /// <summary>
        /// SLERRCODE_SUCCESSED is 0, so a zero code means success and the remaining members, 1 to
        /// 11, are error codes.
        /// </summary>
        SLERRCODE_SUCCESSED,
        SLERRCODE_INNER,
        SLERRCODE_UNINITIALIZED,
        SLERRCODE_ARGS,
        SLERRCODE_NOTSUPPORT,
        SLERRCODE_CONNECT_FAILED,
        SLERRCODE_CONNECT_TIMEOUT,
        SLERRCODE_SESSION_NOTEXIST,
        SLERRCODE_SESSION_OVERFLOW,
        SLERRCODE_SESSION_WRONGTYPE,
        SLERRCODE_EXPIRED,
        SLERRCODE_REQUEST_FREQUENT
    }

    public enum SLProxyType
    {
        SLProxy_None = 0,
        SLProxy_HTTP = 1,
        SLProxy_Socks5 = 2,
        SLProxy_Socks4 = 3,
        SLProxy_IE = 4
    }

    /// <summary>
    /// Session callback that, unlike the other two delegates, also passes a string, customdata,
    /// ahead of the uint custom.
    /// </summary>
    public delegate void SLSESSION_CALLBACK(uint client, ESLSessionEvent event_, string customdata, uint custom);

    /// <summary>
    /// Internal pairing of a session callback with an nCustom value; it cannot be used outside the
    /// assembly.
    /// </summary>
    internal struct SLSESSION_CALLBACK_PROP
    {
        public SLSESSION_CALLBACK pfnCallback;
        public uint nCustom;
    }

    // 画面布局进行自适应
    public enum ESLVideoDefinition
    {
        /// <summary>
        /// Numbered 1 to 3, so 0 names no definition level.
        /// </summary>
        eSLVideoDefinition_SD = 1,
        eSLVideoDefinition_HD = 2,
        eSLVideoDefinition_UHD = 3
    }

    public enum SLMODE
    {
        UI = 0,
        SERVICE=1
    }

    internal enum SLPlatformType
    {
        /// <summary>
        /// Internal and implicitly numbered 0 to 4 in the listed order.
        /// </summary>
        eSLPlatformType_Windows,  //Windows
        eSLPlatformType_Linux,    //Linux
        eSLPlatformType_Mac,      //Mac OSX
        eSLPlatformType_Android,  //Android系统
        eSLPlatformType_Ios       //IOS系统
    }

    public enum ESLSessionEvent
    {
        /// <summary>
        /// Explicitly starts at 1, so a 0 value has no named event.
        /// </summary>
        eSLSessionEvent_OnConnected = 1,              //远程连接成功
        eSLSessionEvent_OnDisconnected = 2,           //远程会话断开
        eSLSessionEvent_OnDisplayChanged = 3,         //桌面切换（包括锁屏的桌面与非锁屏的桌面）
        eSLSessionEvent_OnNewFiletrans = 4,           //收到客户端发来的文件数据
        eSLSessionEvent_OnGetRemoteSysinfo = 5,       //接收到客户端发来的操作系统信息（机器名，操作系统版本）
        eSLSessionEvent_OnRunNewInstance = 6,         //远程桌面运行新实例事件
    }
    #endregion
}
