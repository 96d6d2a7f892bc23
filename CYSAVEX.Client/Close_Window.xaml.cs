/*
 * Exit-confirmation window centred on the main window; its view model gets the window, the current
 * reminder choice and a callback taking the choice plus a flag.
 */
using CYSAVEX.Client.ViewModel;
using CYSAVEX.Model;
using System;
using System.Windows;
using System.Windows.Controls;

namespace CYSAVEX.Client
{
    /// <summary>
    /// 退出提示
    /// </summary>
    public partial class Close_Window : Window
    {
        public Close_Window(CloseRemindSelected RemindSelected, Action<CloseRemindSelected, bool> CallBak)
        {
            this.InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            this.DataContext = new CloseTipViewModel(this, RemindSelected, CallBak);
        }
    }
}
