using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

namespace CYSAVEX.Client.Helper
{
    public enum HotKeyModifiers
    {
        MOD_ALT = 0x0001,
        MOD_CONTROL = 0x0002,
        MOD_SHIFT = 0x0004,
        MOD_WIN = 0x0008
    }

    public enum WM_HotKey
    {
        WM_HOTKEY = 0x0312
    }

    /// <summary>
    /// 系统热键的注册与注销
    /// </summary>
    public static class NativeHotKey
    {
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);
    }

    /// <summary>
    /// 窗体的全局热键：按下时触发OnHotKey，窗体关闭时注销
    /// </summary>
    public class HotKey
    {
        public enum KeyFlags
        {
            MOD_CONTROLALT = HotKeyModifiers.MOD_CONTROL | HotKeyModifiers.MOD_ALT
        }

        private static int lastId = 100;
        private readonly int id;

        public event Action OnHotKey;

        public HotKey(Window win, KeyFlags modifiers, Keys key)
        {
            id = ++lastId;
            var handle = new WindowInteropHelper(win).EnsureHandle();
            if (!NativeHotKey.RegisterHotKey(handle, id, (int)modifiers, (int)key))
                throw new Exception("快捷键已被占用");
            HwndSource.FromHwnd(handle).AddHook(WndProc);
            win.Closed += (sender, e) => NativeHotKey.UnregisterHotKey(handle, id);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == (int)WM_HotKey.WM_HOTKEY && wParam.ToInt32() == id)
            {
                OnHotKey?.Invoke();
                handled = true;
            }
            return IntPtr.Zero;
        }
    }

    public static class SysConst
    {
        /// <summary>
        /// 托盘图标闪烁的间隔
        /// </summary>
        public static readonly TimeSpan IconFlashingSpan = TimeSpan.FromMilliseconds(500);
    }
}
