/*
 * Code-behind for the record page. It builds its controls from XAML and then makes a new view
 * model its data context for bindings.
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
    /// Record_Page.xaml 的交互逻辑
    /// </summary>
    public partial class Record_Page : Page
    {
        Record_PageViewModel model = null;
        public Record_Page()
        {
            InitializeComponent();

            model = new Record_PageViewModel();
            this.DataContext = model;
        }
    }
}
