/*
 * Builds the rows shown on the balance display page. At construction it copies the enterprise name
 * and code from StaticData.EnInfo and fetches the user's balance entries through AccountBiz.
 * ConvertBalanceModel turns those entries into BalanceModel rows, each with a title, a count, a
 * validity text and two Visibility flags that mark it as in effect or waiting. User-count entries
 * come first, then count-based entries from oldest to newest.
 */
using GalaSoft.MvvmLight.Command;
using CYSAVEX.BLL;
using CYSAVEX.Client.Helper;
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.Model;
using CYSAVEX.Model.ApiResponseParam;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CYSAVEX.Client.ViewModel
{
    public class BalanceShowViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        private string enterpriseName;
        private string enterpriseCode;
        //绑定余额列表
        List<BalanceModel> balanceCollection;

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
        public List<BalanceModel> BalanceCollection
        {
            get { return balanceCollection; }
            set { balanceCollection = value; RaisePropertyChanged("BalanceCollection"); }
        }
        public BalanceShowViewModel()
        {
            LoadBaseInfo();
        }

        private void LoadBaseInfo()
        {
            if (StaticData.EnInfo != null)
            {
                EnterpriseName = StaticData.EnInfo.Name;
                EnterpriseCode = StaticData.EnInfo.Code;
            }
            //获取企业余额信息列表
            AccountBiz accBIz = new AccountBiz();
            // This is the same call AccountBalanceViewModel makes to choose this page, so the list
            // is fetched again here.
            ApiResult<List<Model.ApiResponseParam.EnBalanceRetParam>> result = accBIz.GetUserBalanceList(StaticData.LoginUser.Id);
            if (result != null && result.Success && result.Result != null && result.Result.Any())
            {
                List<EnBalanceRetParam> enParams = result.Result;
                ConvertBalanceModel(enParams);
            }
        }
        /// <summary>
        /// 转换企业余额UI绑定对象
        /// </summary>
        private void ConvertBalanceModel(List<EnBalanceRetParam> enParams)
        {
            // A null or empty input adds nothing and leaves BalanceCollection as it was, which is
            // null if it was never set. Entries whose BuyType matches neither purchase mode are
            // dropped by the filters below.
            if (enParams == null || !enParams.Any()) return;
            // Rows are added to the list in place, so RaisePropertyChanged fires only when the
            // list is first created, not once for each row.
            if (BalanceCollection == null)
            {
                BalanceCollection = new List<BalanceModel>();
            }
            // A fresh BalanceModel is assigned before each Add, so no two rows share an instance.
            BalanceModel balanceModel = null;
            //购买方式为次数集合
            List<EnBalanceRetParam> timeParams = enParams.Where(m => m.BuyType == (int)BuyModeEnum.次数购买).OrderBy(m => m.CreateDate).ToList();
            //购买方式为用户数集合
            List<EnBalanceRetParam> userCountParams = enParams.Where(m => m.BuyType == (int)BuyModeEnum.用户数购买).ToList();
            //分别加入购买用户数的余额
            if (userCountParams != null)
            {
                // Each user-count entry becomes its own row. It is always marked in effect, and
                // its validity shows only the expiry date.
                foreach (var usedItem in userCountParams)
                {
                    balanceModel = new BalanceModel();
                    balanceModel.BalanceTitle = "用户数";
                    balanceModel.InEffect = Visibility.Visible;
                    balanceModel.WaitForUse = Visibility.Collapsed;
                    balanceModel.UseCounts = usedItem.Count.ToString();
                    balanceModel.Validity = usedItem.ExpiryDate.ToShortDateString();
                    BalanceCollection.Add(balanceModel);
                }
            }
            //加入购买次数的余额
            for (int i = 0; i < timeParams.Count; i++)
            {
                balanceModel = new BalanceModel();
                balanceModel.BalanceTitle = "剩余次数";
                //先购买的（只有一个次数）是在用,其它都是待用
                if (i == 0 && (userCountParams == null || userCountParams.Count == 0))
                {
                    // Only the oldest count entry is in effect, and only when there are no
                    // user-count entries. For example, with one user-count entry and two count
                    // entries, both count rows show as waiting; with no user-count entries and
                    // three count entries, the first is in effect and the other two wait.
                    balanceModel.InEffect = Visibility.Visible;
                    balanceModel.WaitForUse = Visibility.Collapsed;
                }
                else
                {
                    balanceModel.InEffect = Visibility.Collapsed;
                    balanceModel.WaitForUse = Visibility.Visible;
                }

                balanceModel.UseCounts = timeParams[i].Count.ToString();
                // Count rows show a start-to-expiry range joined by a dash, while user-count rows
                // show only the expiry date.
                balanceModel.Validity = timeParams[i].StartDate.ToShortDateString() + " — " + timeParams[i].ExpiryDate.ToShortDateString();
                BalanceCollection.Add(balanceModel);
            }
        }
    }
}
