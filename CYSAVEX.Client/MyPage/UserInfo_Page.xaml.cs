/*
 * Code-behind for the user info page. After loading the XAML, it creates a view model from this
 * page and the caller's tab action, and binds the page to that view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CYSAVEX.Model;
using CYSAVEX.Client.ViewModel;

namespace CYSAVEX.Client.MyPage
{
    /// <summary>
    /// UserInfo_Page.xaml 的交互逻辑
    /// </summary>
    public partial class UserInfo_Page : Page
    {
        UserInfoViewModel model = null;
        /// <summary>
        /// 初始化窗口
        /// </summary>
        /// <param name="tabAction">行为列表</param>
        public UserInfo_Page(Action tabAction)
        {
            InitializeComponent();
            model = new UserInfoViewModel(this, tabAction);
            this.DataContext = model;
        }
    }
}
