/*
 * Supplies the balance-purchase page with the enterprise name and code. Both are copied once from
 * StaticData.EnInfo at construction. BuyBalanceCommand passes the purchase on to
 * ChangeBalanceHelper.Instance.OpenChange. The view model derives from the MvvmLight base directly
 * and holds no window, so it cannot close one.
 */
using GalaSoft.MvvmLight.Command;
using CYSAVEX.BLL;
using CYSAVEX.Client.Helper;
using CYSAVEX.Client.MyPage;
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.Model.ApiResponseParam;
using System.Windows;

namespace CYSAVEX.Client.ViewModel
{
    public class BalanceBuyViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        private string enterpriseName;
        private string enterpriseCode;

        public string EnterpriseName
        {
            get { return enterpriseName; }
            set { enterpriseName = value; RaisePropertyChanged("EnterpriseName"); }
        }
        public string EnterpriseCode
        {
            get { return enterpriseCode; }
            set { enterpriseCode = value; RaisePropertyChanged("EnterpriseCode"); }
        }
        public RelayCommand BuyBalanceCommand { get; set; }
        public BalanceBuyViewModel()
        {
            LoadBaseInfo();
            RegisterCommand();
        }

        private void RegisterCommand()
        {
            BuyBalanceCommand = new RelayCommand(() =>
            {
                //购买余额
                ChangeBalanceHelper.Instance.OpenChange();
            });
        }

        private void LoadBaseInfo()
        {
            // When no enterprise info is loaded, both properties stay null and no change
            // notification is raised.
            if (StaticData.EnInfo != null)
            {
                EnterpriseName = StaticData.EnInfo.Name;
                EnterpriseCode = StaticData.EnInfo.Code;
            }
        }
    }
}
