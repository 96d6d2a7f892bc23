/*
 * Hosts a remote desktop session, given by a remote handle and a desktop session handle, in either
 * a WPF window or a WinForms form. Each keeps the native session sized to the window through
 * SRC_Slapi.SLSetDesktopSessionPos and destroys it with SLDestroyRemoteSession when the window
 * closes. The WPF window also runs an optional close callback and turns an optional GDI icon into
 * a WPF image source.
 */
using CYSAVEX.MelvoTor.Helper;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using WinForms = System.Windows.Forms;

namespace CYSAVEX.MelvoTor.RDModule
{
    /// <summary>
    /// WPF远程桌面窗口
    /// </summary>
    public class SRC_Desktop_Window : System.Windows.Window
    {
        /// <summary>
        /// Frees the GDI bitmap handle that GetHbitmap creates, which the managed Bitmap does not
        /// release.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);
        public SRC_Desktop_Window(uint m_remote, uint m_desktopsession, System.Action closeCallback, string custname, System.Drawing.Icon icon = null)
        {
            // A non-blank customer name is appended after a hyphen; a blank or null name leaves
            // only the base title.
            this.Title = "星辰远程控制" + (!string.IsNullOrWhiteSpace(custname) ? "-" + custname : string.Empty);
            this.Width = 802;
            this.Height = 602;
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            var imgSource = IconToImageSource(icon);
            if (imgSource != null)
                this.Icon = imgSource;
            this.Closing += ((sender, e) =>
            {
                // The Closing handler returns without waiting. The callback runs before the
                // session is destroyed, on a pool task, and failures are only logged.
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        if (closeCallback != null)
                            closeCallback();
                        if (m_desktopsession >= 0)
                            SRC_Slapi.SLDestroyRemoteSession(m_remote, m_desktopsession);
                    }
                    catch (Exception ex)
                    {
                        Common.LogHelper.WriteParmLog(ex, "远程协助窗口关闭失败", Common.LogHelper.LogType.ERROR);
                    }
                });
            });
            this.SizeChanged += new System.Windows.SizeChangedEventHandler((sender, e) =>
            {
                // The session is placed at the top-left corner at the window's ActualWidth and
                // ActualHeight, truncated from double to Int32, on every resize.
                SRC_Slapi.SLSetDesktopSessionPos(m_remote, m_desktopsession, 0, 0, (Int32)this.ActualWidth, (Int32)this.ActualHeight);
            });
        }
        /// <summary>
        /// Encodes the bitmap as PNG into memory and lets ImageSourceConverter decode it. It
        /// returns null for a null bitmap or on any error.
        /// </summary>
        private System.Windows.Media.ImageSource BitmapToImageSource(System.Drawing.Bitmap bitmap)
        {
            try
            {
                if (bitmap == null)
                    return null;
                var memoryStream = new System.IO.MemoryStream();
                bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);

                System.Windows.Media.ImageSourceConverter imageSourceConverter = new System.Windows.Media.ImageSourceConverter();
                System.Windows.Media.ImageSource imageSource = imageSourceConverter.ConvertFrom(memoryStream) as System.Windows.Media.ImageSource;
                return imageSource;
            }
            catch
            {
                return null;
            }
        }
        private System.Windows.Media.ImageSource IconToImageSource(System.Drawing.Icon icon)
        {
            try
            {
                // A null icon throws here, and the catch returns null, so the window keeps its
                // default icon. The Bitmap can be disposed once the HBITMAP exists, because the
                // handle is a separate GDI copy.
                System.Drawing.Bitmap bitmap = icon.ToBitmap();
                IntPtr hBitmap = bitmap.GetHbitmap();
                bitmap.Dispose();

                System.Windows.Media.ImageSource WpfBitmap = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty,
                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                // The handle is deleted after WPF has made its own copy. A failed delete throws
                // Win32Exception, which the catch also turns into null.
                if (!DeleteObject(hBitmap))
                {
                    throw new Win32Exception();
                }
                return WpfBitmap;
            }
            catch
            {
                return null;
            }
        }
    }
    /// <summary>
    /// Winform远程桌面窗口
    /// </summary>
    public class SRC_Desktop_Form : WinForms.Form
    {
        /// <summary>
        /// The WinForms variant has no close callback. Closing destroys the session synchronously
        /// on the UI thread, and resizing uses the whole form's Width and Height.
        /// </summary>
        public SRC_Desktop_Form(uint m_remote, uint m_desktopsession, Icon icon = null)
        {
            this.Text = "星辰远程控制";
            this.Width = 800;
            this.Height = 600;
            this.StartPosition = WinForms.FormStartPosition.CenterScreen;
            if (icon != null)
                this.Icon = icon;
            this.FormClosing += ((sender, e) =>
            {
                if (m_desktopsession >= 0)
                    SRC_Slapi.SLDestroyRemoteSession(m_remote, m_desktopsession);
            });
            this.SizeChanged += new EventHandler((sender, e) =>
            {
                SRC_Slapi.SLSetDesktopSessionPos(m_remote, m_desktopsession, 0, 0, this.Width, this.Height);
            });
        }
    }
}
