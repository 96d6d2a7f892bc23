/*
 * Drives the enterprise audit page. It splits the enterprises loaded by the base class into those
 * the user manages (IsManager 1) and those the user joined (IsManager 0), and lets the user review
 * members, remove members and quit enterprises. The base constructor fills ListEnterprises before
 * this constructor builds the two bound collections, and each managed enterprise then gets its
 * members through a separate blocking API call. Review and delete prompts both end in AuditUsers,
 * which sends one CmsAuditOptParam and on success reloads ListEnterprises and the managed list.
 * Quitting reloads ListEnterprises and the joined list instead, and any failure is logged and
 * shown in a message box.
 */
using CYSAVEX.BLL;
using CYSAVEX.Client.Helper;
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.Model;
using CYSAVEX.Model.ApiRequestParam;
using CYSAVEX.Model.ApiResponseParam;
using CYSAVEX.Model.Enum;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace CYSAVEX.Client.ViewModel
{
    public class EnterpriseAudit_PageViewModel : EnterpriseBaseViewModel
    {
        public EnterpriseAudit_PageViewModel()
        {
            InitializeBaseInfo();
            RegisterCommand();
        }

        #region properties
        /// <summary>
        /// Bound visibility of the loading shade. RefreshEnterpriseCommand shows it and collapses
        /// it again when its background reload finishes.
        /// </summary>
        private Visibility shadeGridVisi;
        public Visibility ShadeGridVisi
        {
            get { return shadeGridVisi; }
            set
            {
                shadeGridVisi = value;
                RaisePropertyChanged("ShadeGridVisi");
            }
        }

        private ObservableCollection<EnterpriseModel> lstCreateEnterprise;
        /// <summary>
        /// LoadCreateEnterprises replaces this collection rather than editing it, so the setter's
        /// change notification is what refreshes the view. The getter only keeps the value from
        /// being null before the first load.
        /// </summary>
        public ObservableCollection<EnterpriseModel> LstCreateEnterprise
        {
            get
            {
                if (lstCreateEnterprise == null)
                {
                    lstCreateEnterprise = new ObservableCollection<EnterpriseModel>();
                }
                return lstCreateEnterprise;
            }
            set
            {
                lstCreateEnterprise = value;
                RaisePropertyChanged("LstCreateEnterprise");
            }
        }

        private ObservableCollection<EnterpriseModel> lstJoinEnterprise;
        public ObservableCollection<EnterpriseModel> LstJoinEnterprise
        {
            get
            {
                if (lstJoinEnterprise == null)
                {
                    lstJoinEnterprise = new ObservableCollection<EnterpriseModel>();
                }
                return lstJoinEnterprise;
            }
            set
            {
                lstJoinEnterprise = value;
                RaisePropertyChanged("LstJoinEnterprise");
            }
        }
        #endregion

        #region 命令
        public RelayCommand RefreshEnterpriseCommand
        {
            get;
            set;
        }
        public RelayCommand<object> ListOperationCommand
        {
            get;
            set;
        }

        public RelayCommand<object> AuditEnterpriseUserCommand
        {
            get;
            set;
        }

        public RelayCommand<object> DeleteEnterpriseUserCommand
        {
            get;
            set;
        }

        public RelayCommand<object> QuitEnterpriseCommand
        {
            get;
            set;
        }
        #endregion

        #region methods
        private void InitializeBaseInfo()
        {
            ShadeGridVisi = Visibility.Collapsed;
            // ListEnterprises is already filled here, because the base constructor ran
            // LoadEnterprises before this constructor body.
            LoadCreateEnterprises();
            LoadJoinEnterprises();
        }

        private void RegisterCommand()
        {
            RefreshEnterpriseCommand = new RelayCommand(() =>
            {
                ShadeGridVisi = Visibility.Visible;
                // Runs on a pool thread so the shade can appear. Both lists are rebuilt from the
                // ListEnterprises already held, with members fetched again; the enterprise list
                // itself is not requested again.
                Task.Factory.StartNew(() =>
                {
                    LoadCreateEnterprises();
                    LoadJoinEnterprises();
                    // Set from the pool thread once both loads have returned.
                    ShadeGridVisi = Visibility.Collapsed;
                });
            });
            QuitEnterpriseCommand = new RelayCommand<object>(arg =>
            {
                QuitEnterprise(arg as EnterpriseModel);
            });
            DeleteEnterpriseUserCommand = new RelayCommand<object>(arg =>
            {
                DeleteEnterpriseUser(arg as EnterpriseUserParam);
            });
            AuditEnterpriseUserCommand = new RelayCommand<object>(arg =>
            {
                AuditEnterpriseUser(arg as EnterpriseUserParam);
            });
            // Toggles a card's member list. The label names the next action: an expanded list
            // shows the collapse text and a collapsed list shows the expand text.
            ListOperationCommand = new RelayCommand<object>(arg =>
            {
                var listItem = arg as EnterpriseModel;
                listItem.ListVisi = listItem.ListVisi == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
                if (listItem.ListVisi == Visibility.Visible)
                {
                    listItem.MemberOperationText = "[收起成员列表]";
                }
                else
                {
                    listItem.MemberOperationText = "[展开成员列表]";
                }
            });
        }

        private void AuditEnterpriseUser(EnterpriseUserParam param)
        {
            if (param == null)
            {
                return;
            }
            CmsAuditOptParam reqParam = new CmsAuditOptParam();
            // Three-way prompt: Yes approves and No rejects. Cancel, or closing the box, returns
            // without sending anything. Both verdicts go out in the same request shape, keyed by
            // the member's ID.
            var result = MessageBox.Show(string.Format("是否同意【{0}】加入企业？", param.UserName), "提示", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            switch (result)
            {
                case MessageBoxResult.Yes:
                    reqParam.OptId = param.ID;
                    reqParam.OptType = OptType.Pass;
                    break;
                case MessageBoxResult.No:
                    reqParam.OptId = param.ID;
                    reqParam.OptType = OptType.Reject;
                    break;
                case MessageBoxResult.Cancel:
                default:
                    return;
            }
            //审核或删除
            AuditUsers(reqParam);
        }

        /// <summary>
        /// Removes a member after an OK/Cancel prompt; the sent request differs from a review only
        /// in OptType.Delete.
        /// </summary>
        private void DeleteEnterpriseUser(EnterpriseUserParam param)
        {
            #region 删除成员
            if (MessageBoxResult.OK == System.Windows.MessageBox.Show(string.Format("确认删除【{0}】？", param.UserName), "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question))
            {
                CmsAuditOptParam reqParam = new CmsAuditOptParam();
                reqParam.OptId = param.ID;
                reqParam.OptType = OptType.Delete;
                //审核或删除
                AuditUsers(reqParam);
            }
            #endregion
        }

        /// <summary>
        /// Sends one review or delete request and waits for it. StartNew puts the call on a pool
        /// thread, but .Result blocks the caller until the call returns.
        /// </summary>
        private void AuditUsers(CmsAuditOptParam reqParam)
        {
            Task<ApiResult<bool>> getTask = Task<ApiResult<bool>>.Factory.StartNew(() =>
            {
                return accountBiz.AuditJoinOpt(reqParam);
            });
            ApiResult<bool> respResult = getTask.Result;
            if (respResult == null || !respResult.Success)
            {
                // A null result is reported with a generic failure text; otherwise the server's
                // message is logged with the request and shown.
                string message = respResult == null ? "操作失败！" : respResult.Message;
                LogHelper.WriteParmLog<CmsAuditOptParam>(reqParam, message, LogHelper.LogType.Error);
                System.Windows.MessageBox.Show(message, "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // The enterprise list and tab headers are reloaded first because LoadCreateEnterprises
            // filters ListEnterprises. The joined list is not rebuilt here.
            LoadEnterprises();
            LoadCreateEnterprises();
        }

        private void LoadCreateEnterprises()
        {
            this.LstCreateEnterprise = new ObservableCollection<EnterpriseModel>();
            // Keeps only rows with IsManager 1, in the newest-first order that LoadEnterprises
            // gave them.
            this.LstCreateEnterprise.AddRange(ListEnterprises.Where(m => m.IsManager == 1).ToList());
            if (LstCreateEnterprise.Count == 0)
            {
                return;
            }
            
            foreach (var item in LstCreateEnterprise)
            {
                // Makes one blocking member request per managed enterprise. A failed call yields
                // null, which is replaced by an empty list so the counts below still work.
                item.LstUsers = GetEnterpriseUsers(item.ID);
                if (item.LstUsers == null)
                {
                    item.LstUsers = new ObservableCollection<EnterpriseUserParam>();
                }
                item.EnterpriseUserInfo = string.Format("{0}位", item.LstUsers.Count);

                item.IconVisi = Visibility.Hidden;
                // Example: with 5 members, 2 of them in State 0, the label shows 5 in total and 2
                // pending, and the icon is made visible. With none pending the icon stays Hidden,
                // which keeps its layout space, unlike Collapsed.
                int noAuditCount = item.LstUsers.Where(m => m.State == 0).ToList().Count;
                if (noAuditCount > 0)
                {
                    item.IconVisi = Visibility.Visible;
                    item.EnterpriseUserInfo = string.Format("{0}位（{1}位待审核）", item.LstUsers.Count, noAuditCount);
                }
            }
        }

        private void LoadJoinEnterprises()
        {
            this.LstJoinEnterprise = new ObservableCollection<EnterpriseModel>();
            // Keeps only rows with IsManager 0.
            this.LstJoinEnterprise.AddRange(ListEnterprises.Where(m => m.IsManager == 0).ToList());
            foreach (var item in LstJoinEnterprise)
            {
                // Compares with StaticData.EnInfo.Id only when the user has a current enterprise.
                if (StaticData.EnInfo != null && item.ID == StaticData.EnInfo.Id)
                {
                    //当前登录加入的企业
                    item.CanQuit = false;
                }
                else
                {
                    item.CanQuit = true;
                }
            }
        }

        /// <summary>
        /// Asks for confirmation by enterprise name, then sends a quit request for the logged-in
        /// user.
        /// </summary>
        private void QuitEnterprise(EnterpriseModel enterpriseModel)
        {
            if (enterpriseModel == null)
            {
                return;
            }

            if (MessageBoxResult.OK == MessageBox.Show(string.Format("是否退出【{0}】？", enterpriseModel.EnterpriseName), "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question))
            {
                QuitEnterpriseModel param = new QuitEnterpriseModel();
                param.EnId = enterpriseModel.ID;
                param.UserId = StaticData.LoginUser.Id;
                Task<ApiResult<bool>> getTask = Task<ApiResult<bool>>.Factory.StartNew(() =>
                {
                    return accountBiz.QuitEnterprise(param);
                });
                // The quit counts as done only when the call succeeded and its boolean Result is
                // true.
                if (getTask == null || getTask.Result == null || !getTask.Result.Success || !getTask.Result.Result)
                {
                    LogHelper.WriteParmLog<QuitEnterpriseModel>(param, "退出失败！", LogHelper.LogType.Error);
                    System.Windows.MessageBox.Show("退出失败！", "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                // ListEnterprises must be reloaded before LoadJoinEnterprises filters it; the
                // reload also updates the tab counts.
                LoadEnterprises();
                LoadJoinEnterprises();
            }

        }

        /// <summary>
        /// Returns null for a failed response or a null payload, and callers must handle that.
        /// Otherwise it returns the members ordered by newest CreateDate first.
        /// </summary>
        private ObservableCollection<EnterpriseUserParam> GetEnterpriseUsers(string iD)
        {
            //获取企业成员
            Task<ApiResult<List<EnterpriseUserParam>>> getTask = Task<ApiResult<List<EnterpriseUserParam>>>.Factory.StartNew(() =>
            {
                return accountBiz.GetAllEnterpriseUsers(iD);
            });
            if (getTask == null || getTask.Result == null || !getTask.Result.Success || getTask.Result.Result == null)
            {
                LogHelper.WriteParmLog<string>("获取加入企业的用户失败", "获取加入企业的用户失败", LogHelper.LogType.Info);
                return null;
            }
            ObservableCollection<EnterpriseUserParam> lstUsers = new ObservableCollection<EnterpriseUserParam>();
            List<EnterpriseUserParam> datas = getTask.Result.Result.OrderByDescending(m => m.CreateDate).ToList();

            lstUsers.AddRange(datas);
            if (lstUsers != null && lstUsers.Count > 0)
            {
                // Pending members (State 0) get a visible verification message; the others get a
                // collapsed one.
                lstUsers.ExcuteForeach(m =>
                m.VerifyMsgVisi = m.State == 0 ? Visibility.Visible : Visibility.Collapsed);
            }
            return lstUsers;
        }
        #endregion
    }
}
