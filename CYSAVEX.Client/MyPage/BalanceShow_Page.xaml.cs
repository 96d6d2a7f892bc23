/*
 * Builds a new BalanceShowViewModel for each page instance and sets it as DataContext, giving the
 * page's XAML bindings their data source.
 */
using CYSAVEX.Client.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace CYSAVEX.Client.MyPage
{
    /// <summary>
    /// BalanceShow_Page.xaml 的交互逻辑
    /// </summary>
    public partial class BalanceShow_Page : Page
    {
        private BalanceShowViewModel model = null;
        public BalanceShow_Page()
        {
            InitializeComponent();

            this.model = new BalanceShowViewModel();
            this.DataContext = model;
        }
    }
}
