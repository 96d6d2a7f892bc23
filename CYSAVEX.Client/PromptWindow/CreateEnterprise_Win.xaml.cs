/*
 * Shows the create-enterprise dialog. The caller's isShowTips flag and Action<bool> callback go,
 * with this window, into CreateEnterpriseViewModel, which becomes the binding source. The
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
    /// CreateEnterprise_Win.xaml 的交互逻辑
    /// </summary>
    public partial class CreateEnterprise_Win : BaseWindow
    {
        CreateEnterpriseViewModel model = null;
        public CreateEnterprise_Win(bool isShowTips, Action<bool> callBack)
        {
            InitializeComponent();
            model = new CreateEnterpriseViewModel(this, isShowTips, callBack);
            this.DataContext = model;
        }

        private void CreateEnterprise_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMoveWindow();
        }
    }
}
