/*
 * Shows a confirmation window holding two callbacks from its constructor. The confirm button runs
 * the first; the close and cancel buttons both run the second. Each callback starts on a
 * background task, and then the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CYSAVEX.Client.Alert_Win
{
    /// <summary>
    /// MsgTip.xaml 的交互逻辑
    /// </summary>
    public partial class MsgTip : Window
    {
        private Action CompletedFunc;
        private Action FailedFunc;

        public MsgTip(Action completedFunc, Action failedFunc)
        {
            InitializeComponent();
            this.CompletedFunc = completedFunc;
            this.FailedFunc = failedFunc;
        }

        /// <summary>
        /// DragMove throws when the left mouse button is not held, so right-clicks and other
        /// presses are swallowed here.
        /// </summary>
        private void MsgTip_Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.DragMove();
            }
            catch (Exception ex)
            {
            }
        }

        private void close_btn_Click(object sender, RoutedEventArgs e)
        {
            if (this.FailedFunc != null)
            {
                // The callback is queued before Close and is not awaited, so it runs off the UI
                // thread and may still be running after the window is gone.
                System.Threading.Tasks.Task.Factory.StartNew(() => { this.FailedFunc(); });
            }
            this.Close();
        }

        private void sure_btn_Click(object sender, RoutedEventArgs e)
        {
            if (this.CompletedFunc != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() => { this.CompletedFunc(); });
            }
            this.Close();
        }

        private void cancel_btn_Click(object sender, RoutedEventArgs e)
        {
            if (this.FailedFunc != null)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() => { this.FailedFunc(); });
            }
            this.Close();
        }
    }
}
