using System;
using System.Runtime.InteropServices;

namespace CYSAVEX.Client.UserControl
{
    /// <summary>
    /// win32函数
    /// </summary>
    internal static class Win32
    {
        /// <summary>
        /// Sequential layout keeps X before Y as two 32-bit ints, matching the native POINT passed
        /// by ref to ClientToScreen.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }

            /// <summary>
            /// Convert.ToInt32 rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4;
            /// out-of-range values throw OverflowException.
            /// </summary>
            public POINT(System.Windows.Point pt)
            {
                this.X = Convert.ToInt32(pt.X);
                this.Y = Convert.ToInt32(pt.Y);
            }
        }

        /// <summary>
        /// 坐标转化
        /// </summary>
        /// <param name="hWnd">句柄</param>
        /// <param name="lpPoint">坐标</param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        internal static extern bool ClientToScreen(IntPtr hWnd, ref POINT lpPoint);

        /// <summary>
        /// 鼠标的屏幕坐标
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool GetCursorPos(out POINT lpPoint);

        /// <summary>
        /// 窗体移动
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="nWidth"></param>
        /// <param name="nHeight"></param>
        /// <param name="bRepaint"></param>
        [DllImport("user32.dll")]
        internal static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
    }
}
