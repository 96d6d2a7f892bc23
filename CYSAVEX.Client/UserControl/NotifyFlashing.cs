using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WinForms = System.Windows.Forms;

namespace CYSAVEX.Client.UserControl
{
    /// <summary>
    /// 托盘图标：显示IconSource（为null时不显示，交替设置即为闪烁），
    /// 单击或双击执行RecoveryCommand，右键菜单可打开主界面或退出
    /// </summary>
    public class NotifyFlashing : FrameworkElement
    {
        public static readonly DependencyProperty IconSourceProperty = DependencyProperty.Register("IconSource", typeof(ImageSource), typeof(NotifyFlashing),
            new PropertyMetadata(null, (d, e) => ((NotifyFlashing)d).ShowIcon(e.NewValue as BitmapSource)));
        public static readonly DependencyProperty RecoveryCommandProperty = DependencyProperty.Register("RecoveryCommand", typeof(ICommand), typeof(NotifyFlashing));
        public static readonly DependencyProperty ExitCommandProperty = DependencyProperty.Register("ExitCommand", typeof(ICommand), typeof(NotifyFlashing));

        private readonly WinForms.NotifyIcon notifyIcon = new WinForms.NotifyIcon { Text = "智能客服", Visible = true };
        private IntPtr iconHandle = IntPtr.Zero;

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr handle);

        public ImageSource IconSource
        {
            get { return (ImageSource)GetValue(IconSourceProperty); }
            set { SetValue(IconSourceProperty, value); }
        }

        public ICommand RecoveryCommand
        {
            get { return (ICommand)GetValue(RecoveryCommandProperty); }
            set { SetValue(RecoveryCommandProperty, value); }
        }

        public ICommand ExitCommand
        {
            get { return (ICommand)GetValue(ExitCommandProperty); }
            set { SetValue(ExitCommandProperty, value); }
        }

        public NotifyFlashing()
        {
            Visibility = Visibility.Collapsed;
            notifyIcon.MouseClick += (sender, e) =>
            {
                if (e.Button == WinForms.MouseButtons.Left) Run(RecoveryCommand);
            };
            notifyIcon.ContextMenu = new WinForms.ContextMenu(new[]
            {
                new WinForms.MenuItem("打开主界面", (sender, e) => Run(RecoveryCommand)),
                new WinForms.MenuItem("退出", (sender, e) => Run(ExitCommand))
            });
            Dispatcher.ShutdownStarted += (sender, e) => notifyIcon.Dispose();
        }

        private static void Run(ICommand command)
        {
            if (command != null && command.CanExecute(null))
                command.Execute(null);
        }

        private void ShowIcon(BitmapSource source)
        {
            var old = iconHandle;
            iconHandle = IntPtr.Zero;
            if (source != null)
            {
                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(source));
                var stream = new MemoryStream();
                encoder.Save(stream);
                using (var bitmap = new Bitmap(stream))
                    iconHandle = bitmap.GetHicon();
            }
            notifyIcon.Icon = source == null ? null : Icon.FromHandle(iconHandle);
            if (old != IntPtr.Zero)
                DestroyIcon(old);
        }
    }
}
