/*
 * Tip window that displays a caller-supplied TipBaseViewModel and stores itself in the model's
 * mainWin field.
 */
using CYSAVEX.Client.ViewModel.TipViewModel;
using System.Windows;
using System.Windows.Controls;

namespace CYSAVEX.Client.PromptWindow
{
    /// <summary>
    /// TipWin.xaml 的交互逻辑
    /// </summary>
    public partial class TipWin : BaseWindow
    {
        private TipBaseViewModel model = null;

        public TipWin(TipBaseViewModel model)
        {
            this.model = model;
            this.model.mainWin = this;
            this.DataContext = model;

            // DataContext is assigned before InitializeComponent, so bindings already have their
            // source when the XAML loads.
            InitializeComponent();


        }
    }
}
