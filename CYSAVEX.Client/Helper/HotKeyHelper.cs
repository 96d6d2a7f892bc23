/*
 * Registers Ctrl+Alt+A as a global hotkey tied to a window and runs the given action whenever it
 * is pressed.
 */
using CYSAVEX.Common;
using System;
using System.Windows;
using System.Windows.Forms;
namespace CYSAVEX.Client.Helper
{
    public class HotKeyHelper
    {
        /// <summary>
        /// 注册全局快捷键
        /// </summary>
        /// <param name="win">对应Window对象</param>
        /// <param name="onHotKey">需要执行的操作</param>
        public static void RegisterHotKey(Window win, Action onHotKey)
        {
            HotKey hotKey = new HotKey(win, HotKey.KeyFlags.MOD_CONTROLALT, Keys.A);
            hotKey.OnHotKey += onHotKey;
        }
    }
}
