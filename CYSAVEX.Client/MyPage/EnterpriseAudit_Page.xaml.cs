/*
 * Code-behind for the enterprise audit page. After the XAML is loaded, it creates a fresh view
 * model and sets it as the data context so bindings resolve against it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CYSAVEX.Model;
using CYSAVEX.Common;
using CYSAVEX.Client.ViewModel;

namespace CYSAVEX.Client.MyPage
{
    /// <summary>
    /// EnterpriseAudit_Page.xaml 的交互逻辑
    /// </summary>
    public partial class EnterpriseAudit_Page : Page
    {
        EnterpriseAudit_PageViewModel model = null;
        public EnterpriseAudit_Page()
        {
            InitializeComponent();

            model = new EnterpriseAudit_PageViewModel();
            this.DataContext = model;
        }
    }
}
