using System;
using System.Configuration;
using System.Web;
using System.Windows;
using System.Windows.Navigation;
using CYSAVEX.BLL;
using CYSAVEX.Model.ApiRequestParam;
using CYSAVEX.Model.ApiResponseParam;

namespace CYSAVEX.Client
{
    /// <summary>
    /// 微信扫码登录：浏览器打开配置文件中的登录页，登录页跳转回RedirectUri时带回授权码，
    /// 同意服务协议后用授权码登录
    /// </summary>
    public partial class WeChatLogin_Window : Window
    {
        private const string RedirectUri = "http://localhost/cysavex/signin";

        public LoginRetParam LoginUser { get; private set; }

        public WeChatLogin_Window()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            login_webbrowser.Navigate(ConfigurationManager.AppSettings["WeChatLoginUrl"] + "?redirect_uri=" + Uri.EscapeDataString(RedirectUri));
        }

        private void login_webbrowser_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            e.Cancel = SignIn(e.Uri);
        }

        /// <summary>
        /// The browser raises no Navigating for a redirect sent by the server; the redirect
        /// shows up here instead.
        /// </summary>
        private void login_webbrowser_Navigated(object sender, NavigationEventArgs e)
        {
            SignIn(e.Uri);
        }

        /// <summary>
        /// Signs in with the code of a redirect to RedirectUri; false for any other address.
        /// </summary>
        private bool SignIn(Uri uri)
        {
            if (uri == null || !uri.AbsoluteUri.StartsWith(RedirectUri))
                return false;
            if (agree_chkbox.IsChecked != true)
            {
                MessageBox.Show(this, "请先阅读并同意服务协议", "提示信息", MessageBoxButton.OK, MessageBoxImage.Information);
                Window_Loaded(this, null);
                return true;
            }
            var ret = new LoginBiz().WeChatLogin(new LoginParam { WxCode = HttpUtility.ParseQueryString(uri.Query)["code"], WxBind = true, IsAgreement = true });
            if (!ret.Success)
            {
                MessageBox.Show(this, "登录失败：" + ret.Message, "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
                Window_Loaded(this, null);
                return true;
            }
            LoginUser = ret.Result;
            DialogResult = true;
            return true;
        }

        private void agreement_hl_Click(object sender, RoutedEventArgs e)
        {
            new ServiceAgreement_Window { Owner = this }.ShowDialog();
        }
    }
}
