/*
 * Lets the logged-in user look up an enterprise by its code and then send a join request to it.
 * SearchEnterprise has to succeed first, because it fills EnterpriseName and EnterpriseID.
 * AddEnterprise needs both values before it builds a JoinEnParam and calls
 * AccountBiz.JoinEnterprise. The outcome goes back to the opener through the callback given to the
 * constructor: true on success and false on failure. Success also closes the window.
 */
using GalaSoft.MvvmLight.Command;
using CYSAVEX.BLL;
using CYSAVEX.Client.Helper;
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.Model.ApiResponseParam;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace CYSAVEX.Client.ViewModel
{
    public class AddInEnterpriseViewModel : BaseViewModel
    {
        private string enterpriseCode;
        private string enterpriseName;
        private string enterpriseID;
        private string verificationInfo;

        public string EnterpriseCode
        {
            get { return enterpriseCode; }
            set { enterpriseCode = value; RaisePropertyChanged("EnterpriseCode"); }
        }
        public string EnterpriseName
        {
            get { return enterpriseName; }
            set { enterpriseName = value; RaisePropertyChanged("EnterpriseName"); }
        }
        public string EnterpriseID
        {
            get { return enterpriseID; }
            set { enterpriseID = value; RaisePropertyChanged("EnterpriseID"); }
        }
        public string VerificationInfo
        {
            get { return verificationInfo; }
            set { verificationInfo = value; RaisePropertyChanged("VerificationInfo"); }
        }

        public RelayCommand CloseAEWinCommand { get; private set; }
        public RelayCommand AddEnterpriseCommand { get; private set; }
        public RelayCommand SearchEnterpriseByCodeCommand { get; private set; }

        /// <summary>
        /// 回调
        /// </summary>
        Action<bool> callback = null;
        /// <summary>
        /// Created in InitializerBaseInfo before any command exists, so the search and the join
        /// both use this one AccountBiz instance.
        /// </summary>
        AccountBiz accBIz = null;
        public AddInEnterpriseViewModel(Window win, Action<bool> callBack) : base(win)
        {
            callback = callBack;
            InitializerBaseInfo();
            RegisterCommand();
        }

        private void InitializerBaseInfo()
        {
            accBIz = new AccountBiz();
            // The default verification text is the fixed prefix followed by the user's name, so
            // StaticData.LoginUser must be set before this view model is built.
            VerificationInfo = "我是" + StaticData.LoginUser.Name;
            CommonTools.SetTextFocus("txtEnterpriseCode", mainWin);
        }
        private void RegisterCommand()
        {
            CloseAEWinCommand = new RelayCommand(() =>
            {
                this.CloseWindow();
            });
            AddEnterpriseCommand = new RelayCommand(() =>
            {
                this.AddEnterprise();
            });
            SearchEnterpriseByCodeCommand = new RelayCommand(() =>
            {
                this.SearchEnterprise();
            });
        }

        private void AddEnterprise()
        {
            // Both values come only from a successful search, and a failed search blanks them, so
            // no request is sent for an enterprise that was not found.
            if (string.IsNullOrWhiteSpace(EnterpriseName) || string.IsNullOrWhiteSpace(EnterpriseID))
            {
                MessageBox.Show("请先查找到正确企业后再发送请求");
            }
            else
            {
                JoinEnParam joinPar = new JoinEnParam();
                joinPar.EnId = EnterpriseID;
                joinPar.UserId = StaticData.LoginUser.Id;
                joinPar.ValidInfo = VerificationInfo;

                ApiResult<string> result = accBIz.JoinEnterprise(joinPar);
                if (result != null && result.Success)
                {
                    if (callback != null)
                    {
                        callback.Invoke(true);
                    }
                    CloseAEWinCommand.Execute(null);
                    MessageBox.Show("发送成功，待审核!", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                else
                {
                    if (callback != null)
                    {
                        callback.Invoke(false);
                    }
                    // Shows the server's message when there is one, and a fixed fallback text when
                    // the result is null or its message is blank.
                    MessageBox.Show(result != null && !string.IsNullOrWhiteSpace(result.Message) ? result.Message : "加入企业出错!", "提示",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void SearchEnterprise()
        {
            EnInfoRetParam enInfo = null;

            // The lookup runs on a pool task, but Task.WaitAll blocks the calling thread until
            // that task ends, so the result is known before the next line runs.
            Task<bool> task = Task<bool>.Factory.StartNew(() =>
            {
                // An empty or whitespace code returns false without calling the API, and the user
                // sees the same message as for an unknown code.
                if (string.IsNullOrWhiteSpace(EnterpriseCode))
                {
                    return false;
                }
                else
                {
                    ApiResult<EnInfoRetParam> result = accBIz.SearchEnInfo(EnterpriseCode);
                    if (result != null && result.Success)
                    {
                        // enInfo is captured by the lambda and read only after WaitAll, by which
                        // time the task has finished writing it.
                        enInfo = result.Result;
                        return true;
                    }
                    else
                        return false;
                }
            });
            Task.WaitAll(task);
            bool isSuc = task.Result;
            if (!isSuc)
            {
                // Clearing both fields makes a later AddEnterprise refuse to send until a new
                // search succeeds.
                EnterpriseName = string.Empty;
                EnterpriseID = string.Empty;
                MessageBox.Show("企业编号不存在!");
            }
            else
            {
                EnterpriseName = enInfo.Name;
                EnterpriseID = enInfo.Id;
            }
        }

    }
}
