/*
 * Hosts the account balance prompt as a dialog whose XAML binds to an AccountBalanceViewModel
 * built with this window; pressing the left button anywhere drags the window.
 */
namespace CYSAVEX.Client.PromptWindow
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using CYSAVEX.Client.ViewModel;

    /// <summary>
    /// AccountBalance_Win.xaml 的交互逻辑
    /// </summary>
    public partial class AccountBalance_Win : BaseWindow
    {
        AccountBalanceViewModel model = null;
        public AccountBalance_Win()
        {
            InitializeComponent();
            // The model is built after InitializeComponent and receives this window instance.
            model = new AccountBalanceViewModel(this);
            this.DataContext = model;
        }
        private void AccountBalance_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMoveWindow();
        }
    }
}
