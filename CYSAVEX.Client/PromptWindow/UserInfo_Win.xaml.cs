/*
 * Keeps at most one customer-info window at a time: CreateWindow returns the shared instance,
 * callers set custid before the window loads, and Window_Loaded fetches that customer and fills
 * the labels. Closing the window clears the static reference, so the next CreateWindow builds a
 * new window.
 */
using CYSAVEX.Client.Async;
using System;
using System.Windows;
using System.Windows.Controls;

namespace CYSAVEX.Client.PromptWindow
{
    /// <summary>
    /// UserInfo_Win.xaml 的交互逻辑
    /// </summary>
    public partial class UserInfo_Win : BaseWindow
    {
        /// <summary>
        /// Null until the first CreateWindow call, and null again after the window closes.
        /// </summary>
        private static UserInfo_Win _win = null;

        public static UserInfo_Win CreateWindow()
        {
            if (_win == null)
                _win = new UserInfo_Win();

            return _win;
        }
        private UserInfo_Win()
        {
            InitializeComponent();

            // Without this reset, CreateWindow would keep returning a closed window, which WPF
            // cannot show again.
            this.Closed += new EventHandler(Window_Closed);
        }
        /// <summary>
        /// Must be set before the window loads. A blank or whitespace value skips the lookup and
        /// leaves the labels unchanged.
        /// </summary>
        public string custid = string.Empty;
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(custid))
                return;

            CustAsyncFunc func = new CustAsyncFunc();
            var ret = func.GetCustInfo_Func(custid);
            if (ret != null)
            {
                // Shows only the first character of the name, nothing for an empty name.
                custname_txtblock.Text = string.IsNullOrEmpty(ret.Name) ? "" : ret.Name.Substring(0, 1);
                custname_lbl.Text = ret.Name;
                custvalid_lbl.Text = ret.EnName;

                proversion_lbl.Content = ret.EnCode;
                linkname_lbl.Content = ret.EnName;
                linkphone_lbl.Content = ret.Phone;
            }
        }

        void Window_Closed(object sender, EventArgs e)
        {
            _win = null;
        }

        private void close_btn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void onlinepay_btn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }
    }
}
