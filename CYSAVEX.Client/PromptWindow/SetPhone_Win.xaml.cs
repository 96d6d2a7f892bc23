/*
 * Dialog window whose view model receives both the window itself and a caller-supplied string
 * callback. Pressing the left mouse button on the window drags it.
 */
using CYSAVEX.Client.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CYSAVEX.Client.PromptWindow
{
    /// <summary>
    /// SetPhone_Win.xaml 的交互逻辑
    /// </summary>
    public partial class SetPhone_Win : BaseWindow
    {
         private SetPhoneViewModel model=null;
        public SetPhone_Win(Action<string> callBack)
        {
            InitializeComponent();

            // The view model keeps the callback, so the caller's handler is reached through the
            // view model rather than through this window.
            this.model = new SetPhoneViewModel(this, callBack);

            this.DataContext = model;
        }

        /// <summary>
        /// Wired from the XAML mouse event and hands moving the window to the base window.
        /// </summary>
        private void SetPhone_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            base.DragMoveWindow();
        }
    }
}
