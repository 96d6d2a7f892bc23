/*
 * Shows the join-enterprise dialog. The caller's Action<bool> callback goes unchanged, together
 * with this window, into AddInEnterpriseViewModel, which becomes the binding source. The
 * code-behind itself only adds drag-moving.
 */
namespace CYSAVEX.Client.PromptWindow
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using CYSAVEX.Client.ViewModel;

    /// <summary>
    /// AddInEnterprise_Win.xaml 的交互逻辑
    /// </summary>
    public partial class AddInEnterprise_Win : BaseWindow
    {
        AddInEnterpriseViewModel model = null;
        public AddInEnterprise_Win(Action<bool> callBack)
        {
            InitializeComponent();
            model = new AddInEnterpriseViewModel(this, callBack);
            this.DataContext = model;
        }

        private void AddInEnterprise_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMoveWindow();
        }
    }
}
