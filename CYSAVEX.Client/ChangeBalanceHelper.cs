/*
 * Opens an upgrade and renewal web page for the current account, and first offers to create an
 * enterprise if the account has none. OpenChange runs on the UI thread and fetches user and
 * enterprise info. If no enterprise exists, it shows a modal creation dialog whose callback writes
 * a shared flag, and it refetches only when that flag is true. ShowBuyMsg turns the enterprise's
 * id, expiry and user count into an encrypted, URL-encoded query parameter and launches the
 * resulting address.
 */
using CYSAVEX.BLL;
using CYSAVEX.Client.PromptWindow;
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.Model.ApiResponseParam;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Diagnostics;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows;

namespace CYSAVEX.Client
{
    public class ChangeBalanceHelper
    {
        public static readonly ChangeBalanceHelper Instance = new ChangeBalanceHelper();

        /// <summary>
        /// Written by the creation dialog's callback and read after the dialog closes.
        /// </summary>
        private bool isCreateedSuccess = false;
        private ChangeBalanceHelper() { }

        public void OpenChange()
        {
            // Dialogs and message boxes need the UI thread; this runs the body at once if already
            // on it, otherwise queues it to the dispatcher.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                try
                {
                    AccountBiz accountBiz = new AccountBiz();
                    ApiResult<UserOrEnInfo> OrEnInfo = accountBiz.GetUserOrEnInfo();
                    if (OrEnInfo != null && OrEnInfo.Success && OrEnInfo.Result != null)
                    {
                        if (OrEnInfo.Result.EnInfo != null)
                            ShowBuyMsg(OrEnInfo.Result.EnInfo);
                        else
                        {
                            CreateEnterprise_Win enterpriseCreate_Win = new CreateEnterprise_Win(true, arg => isCreateedSuccess = arg);
                            // ShowDialog blocks until the window closes, so the flag checked next
                            // already holds the callback's value.
                            enterpriseCreate_Win.ShowDialog();

                            if (isCreateedSuccess)
                            {
                                // The first result had no enterprise, so it is fetched again to
                                // get the one just created.
                                OrEnInfo = accountBiz.GetUserOrEnInfo();
                                if (OrEnInfo != null && OrEnInfo.Success && OrEnInfo.Result != null
                                    && OrEnInfo.Result.EnInfo != null)
                                    ShowBuyMsg(OrEnInfo.Result.EnInfo);
                            }
                        }
                    }
                    else
                        MessageBox.Show("获取客户信息失败，请重试！", "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteParmLog(ex, "跳转升级续费异常", LogHelper.LogType.Exception);
                    MessageBox.Show("跳转升级续费异常", "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            });
        }

        private void ShowBuyMsg(EnterpriseRetParam enInfo)
        {
            // Only time-based purchases send their real expiration date; any other buy type sends
            // the current time.
            var buymsg = new
            {
                ForeignId = enInfo.ForeignId,
                Expirationdate = enInfo.BuyType == BuyType.time ? enInfo.Expirationdate : DateTime.Now,
                Usercount = enInfo.Usercount
            };

            JavaScriptSerializer jss = new JavaScriptSerializer();
            // The JSON is encrypted and then URL-encoded so it survives as a single query-string
            // value.
            string changeUrl = Server.AgentHostUrl + "/Customer/CysavexRenew?param=" + HttpUtility.UrlEncode(DESEncryptServer.ParametEncryptMore(jss.Serialize(buymsg)));
            // Passing a URL to Process.Start hands it to the system's default handler, usually the
            // browser.
            Process.Start(changeUrl);
        }
    }
}
