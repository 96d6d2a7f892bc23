/*
 * Chooses the page that the account-balance window shows. At construction it asks AccountBiz once
 * for the logged-in user's balance list. If the call succeeds with at least one entry, ContentPage
 * becomes the balance display page; otherwise it becomes the purchase page. CloseABWinCommand
 * closes the window handed to the base class.
 */
using GalaSoft.MvvmLight.Command;
using CYSAVEX.BLL;
using CYSAVEX.Client.MyPage;
using CYSAVEX.Common.Api;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CYSAVEX.Client.ViewModel
{
    public class AccountBalanceViewModel : BaseViewModel
    {
        private object contentPage;

        public object ContentPage
        {
            get { return contentPage; }
            set { contentPage = value; RaisePropertyChanged("ContentPage"); }
        }
        public RelayCommand CloseABWinCommand { get; private set; }
        public AccountBalanceViewModel(Window win) : base(win)
        {
            LoadBaseInfo();
            RegisterCommand();
        }

        private void LoadBaseInfo()
        {
            AccountBiz accBIz = new AccountBiz();
            ApiResult<List<Model.ApiResponseParam.EnBalanceRetParam>> result = accBIz.GetUserBalanceList(StaticData.LoginUser.Id);
            // A null result, a failed call, a null list or an empty list all lead to the purchase
            // page.
            if (result != null && result.Success && result.Result != null && result.Result.Any())
            {
                ContentPage = new BalanceShow_Page();//余额展示界面
            }
            else
            {
                ContentPage = new BalanceBuy_Page();//余额购买界面
            }
        }

        private void RegisterCommand()
        {
            CloseABWinCommand = new RelayCommand(() => {
                this.CloseWindow();
            });
        }
    }
}
