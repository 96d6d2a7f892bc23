/*
 * Shows a balance prompt with two exits. The close button just closes the window. The other button
 * starts the caller's action on a thread-pool task and then closes at once without waiting for
 * that action to finish.
 */
namespace CYSAVEX.Client.PromptWindow
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// BalancePrompt_Win.xaml 的交互逻辑
    /// </summary>
    public partial class BalancePrompt_Win : BaseWindow
    {
        /// <summary>
        /// Optional: when null, the button only closes the window.
        /// </summary>
        private Action OpenChangeAction;

        public BalancePrompt_Win(Action action)
        {
            InitializeComponent();
            OpenChangeAction = action;
            this.Closed += new EventHandler(Window_Closed);
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.DragMove();
            }
            catch { }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
        }

        private void close_btn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (OpenChangeAction != null)
                Task.Factory.StartNew(OpenChangeAction);

            this.Close();
        }

        private void TipBalanceWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMoveWindow();
        }
    }
}
