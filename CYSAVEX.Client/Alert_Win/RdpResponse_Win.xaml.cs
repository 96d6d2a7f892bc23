/*
 * Shows a popup with a requester title and its first character as a single-letter badge, then
 * reports the user's choice. Accept and refuse each start the matching callback from the parameter
 * object on a background task, then close the window. The close button only closes. The closed
 * handler passes the window to the constructor's close callback so the owner can release it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace CYSAVEX.Client.Alert_Win
{
    /// <summary>
    /// RdpResponse_Win.xaml 的交互逻辑
    /// </summary>
    public partial class RdpResponse_Win : Window
    {
        private Action AcceptHandler;
        private Action CancelHandler;
        private Action<Window> CloseHandler;
        
        public RdpResponse_Win(AlertWinParam Param, Action<Window> closeFunc)
        {
            InitializeComponent();
            this.AcceptHandler = Param.acceptFunc;
            this.CancelHandler = Param.cancelFunc;
            this.CloseHandler = closeFunc;
            // Trim and Substring(0, 1) need a Title with at least one non-space character; for "
            // Li " the badge shows "L".
            this.custname_txtblock.Text = Param.Title.Trim().Substring(0, 1);
            this.custname_lbl.ToolTip = Param.Title;
            this.custname_lbl.Text = Param.Title;
            this.Tag = Param.Tag;
        }

        private void RdpResponse_Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Also runs when a button handler calls Close.
        /// </summary>
        private void RdpResponse_Window_Closed(object sender, EventArgs e)
        {
            this.CloseHandler(this);
        }

        private void close_btn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void accept_btn_Click(object sender, RoutedEventArgs e)
        {
            // The catch only covers starting the task and closing the window; an exception thrown
            // inside the callback stays on the task and is not logged here.
            try
            {
                if (AcceptHandler != null)
                {
                    System.Threading.Tasks.Task.Factory.StartNew(() => { AcceptHandler(); });
                }
                this.Close();
            }
            catch (Exception ex)
            {
                Common.LogHelper.WriteParmLog(ex, "远程协助接受请求处理异常",Common.LogHelper.LogType.Error);
            }
        }

        private void refused_btn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.CancelHandler != null)
                {
                    System.Threading.Tasks.Task.Factory.StartNew(() => { this.CancelHandler(); });
                }
                this.Close();
            }
            catch (Exception ex)
            {
                Common.LogHelper.WriteParmLog(ex, "远程协助拒绝请求处理异常", Common.LogHelper.LogType.Error);
            }
        }
    }
}
