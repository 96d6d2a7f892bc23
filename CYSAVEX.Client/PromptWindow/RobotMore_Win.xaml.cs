/*
 * Single-instance window that shows the robot's "more" answer as HTML in a WebBrowser.
 * CreateWindow stores the content in a static field, which Window_Loaded escapes and navigates to.
 * Content passed while the window is already open is stored but not displayed. Closing clears the
 * instance, and a double-click toggles maximized.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CYSAVEX.Common;

namespace CYSAVEX.Client.PromptWindow
{
    /// <summary>
    /// RobotMore_Win.xaml 的交互逻辑
    /// </summary>
    public partial class RobotMore_Win : BaseWindow
    {
        private static RobotMore_Win _win = null;
        private static string _morecontent = null;

        public static RobotMore_Win CreateWindow(string morecontent)
        {
            _morecontent = morecontent;
            if (null == _win)
                _win = new RobotMore_Win();
            return _win;
        }

        private RobotMore_Win()
        {
            InitializeComponent();
            this.Closed += new EventHandler(Window_Closed);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Null or whitespace content leaves the browser blank.
            if (string.IsNullOrWhiteSpace(_morecontent))
                return;

            this.more_webbrowser.NavigateToString(this.Unicode4HTML(_morecontent));
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.DragMove();
            }
            catch
            {
            }
        }

        private void Window_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.WindowMax_Func();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            _win = null;
        }

        private void close_btn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Replaces each UTF-16 char above 127 with a decimal numeric reference, so 'é' (233)
        /// becomes "&amp;#233;" and the HTML handed to NavigateToString is pure ASCII.
        /// </summary>
        private string Unicode4HTML(string html)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (char c in html)
                {
                    if (Convert.ToInt32(c) > 127)
                        sb.Append(string.Format("&#{0};", Convert.ToInt32(c)));
                    else
                        sb.Append(c);
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "消息对话框中机器人回答查看更多异常", LogHelper.LogType.Error);
                // On failure the browser is given the exception message as its content.
                return ex.Message;
            }
        }

        private void WindowMax_Func()
        {
            if (this.WindowState != WindowState.Maximized)
                this.WindowState = WindowState.Maximized;
            else
                this.WindowState = WindowState.Normal;
        }
    }
}
