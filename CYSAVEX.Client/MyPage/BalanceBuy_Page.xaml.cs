/*
 * Creates a BalanceBuyViewModel when the page is constructed and sets it as the DataContext, so
 * the page's XAML bindings read from it.
 */
using CYSAVEX.Client.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace CYSAVEX.Client.MyPage
{
    /// <summary>
    /// BalanceBuy_Page.xaml 的交互逻辑
    /// </summary>
    public partial class BalanceBuy_Page : Page
    {
        private BalanceBuyViewModel model = null;
        public BalanceBuy_Page()
        {
            InitializeComponent();

            this.model = new BalanceBuyViewModel();
            this.DataContext = model;
        }
    }
}
