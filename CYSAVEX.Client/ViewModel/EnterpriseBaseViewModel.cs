/*
 * Loads every enterprise the logged-in user belongs to and exposes them as ListEnterprises, along
 * with two tab header texts. The constructor creates accountBiz and loads at once, so derived
 * constructors see a filled list. LoadEnterprises is public so derived code can reload the list
 * after a change.
 */
using CYSAVEX.BLL;
using CYSAVEX.Common.Api;
using CYSAVEX.Model;
using CYSAVEX.Model.ApiResponseParam;
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CYSAVEX.Client.ViewModel
{
    public class EnterpriseBaseViewModel : ViewModelBase
    {
        #region properties
        private List<EnterpriseModel> listEnterprises;
        /// <summary>
        /// A new list is built on each load. Rows with IsManager 1 feed the created tab and rows
        /// with IsManager 0 feed the joined tab.
        /// </summary>
        public List<EnterpriseModel> ListEnterprises
        {
            get
            {
                return listEnterprises;
            }
            set
            {
                listEnterprises = value;
                RaisePropertyChanged("ListEnterprises");
            }
        }
        private string createHeader;
        public string CreateHeader
        {
            get
            {
                return createHeader;
            }

            set
            {
                createHeader = value;
                RaisePropertyChanged("CreateHeader");
            }
        }

        private string joinHeader;
        public string JoinHeader
        {
            get
            {
                return joinHeader;
            }

            set
            {
                joinHeader = value;
                RaisePropertyChanged("JoinHeader");
            }
        }

        /// <summary>
        /// Public so that derived view models share this API client. It is set in the constructor
        /// before the first load.
        /// </summary>
        public AccountBiz accountBiz = null;
        #endregion

        public EnterpriseBaseViewModel()
        {
            InitializerBaseInfo();
        }

        #region methods
        private void InitializerBaseInfo()
        {
            accountBiz = new AccountBiz();
            LoadEnterprises();
        }

        public void LoadEnterprises()
        {
            // The fetch runs on a pool thread, but task.Result below blocks the caller until it
            // returns. A failed, null or empty response becomes an empty list, so ListEnterprises
            // ends up empty instead of raising an error.
            Task<List<EnListRetParam>> task = Task<List<EnListRetParam>>.Factory.StartNew(() =>
            {
                ApiResult<List<EnListRetParam>> result = accountBiz.GetUserAllEnList(StaticData.LoginUser.Id);

                if (result == null || !result.Success || result.Result == null || !result.Result.Any())
                {
                    return new List<EnListRetParam>();
                }
                // Newest CreateDate first.
                return result.Result.OrderByDescending(m => m.CreateDate).ToList();
            });
            List<EnListRetParam> retData = task.Result;
            EnterpriseModel item = null;

            ListEnterprises = new List<EnterpriseModel>();
            foreach (var iter in retData)
            {
                item = new EnterpriseModel();
                item.UserEnMapID = iter.UserEnMapID;
                item.ID = iter.ID;
                item.State = iter.State;
                item.Code = iter.Code;
                item.Name = iter.Name;
                item.Phone = iter.Phone;
                item.LinkMan = iter.LinkMan;
                item.IsManager = iter.IsManager;
                item.CreateDate = iter.CreateDate;
                item.ServiceCode = iter.ServiceCode;
                item.ServiceName = iter.ServiceName;
                ListEnterprises.Add(item);
            }
            // Headers are recomputed after every load so the tab counts match the list.
            TabItemHeader();
        }

        private void TabItemHeader()
        {
            // A row whose IsManager is neither 1 nor 0 is counted in neither header.
            CreateHeader = string.Format("我创建的企业（{0}）", ListEnterprises.Where(m => m.IsManager == 1).Count());
            JoinHeader = string.Format("我加入的企业（{0}）", ListEnterprises.Where(m => m.IsManager == 0).Count());
        }
        #endregion
    }
}
