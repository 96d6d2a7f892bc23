using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CYSAVEX.BLL;
using CYSAVEX.Client.Helper;
using CYSAVEX.Common;
using CYSAVEX.Model;
using CYSAVEX.Model.ApiRequestParam;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace CYSAVEX.Client.ViewModel
{
    /// <summary>
    /// 账户设置：姓名、手机、所在企业、开机启动、版本；保存后更新主窗体抬头并回到会话页
    /// </summary>
    public class UserInfoViewModel : ViewModelBase
    {
        private readonly Page page;
        private readonly Action tabAction;
        private readonly AccountBiz accountBiz = new AccountBiz();
        private string userName;
        private string userPhone;
        private EnterpriseModel selectedEnterprise;
        private bool isAutoStart;

        public string UserName
        {
            get { return userName; }
            set { userName = value; RaisePropertyChanged("UserName"); }
        }

        public string UserPhone
        {
            get { return userPhone; }
            set { userPhone = value; RaisePropertyChanged("UserPhone"); }
        }

        /// <summary>
        /// 已加入（审核通过）的企业，"请选择企业"在最前
        /// </summary>
        public List<EnterpriseModel> LstEnterprise { get; private set; }

        public EnterpriseModel SelectedEnterprise
        {
            get { return selectedEnterprise; }
            set { selectedEnterprise = value; RaisePropertyChanged("SelectedEnterprise"); }
        }

        /// <summary>
        /// 开机启动，勾选即写入或删除注册表启动项
        /// </summary>
        public bool IsAutoStart
        {
            get { return isAutoStart; }
            set
            {
                try
                {
                    CfgHelper.SetStartup(value);
                    isAutoStart = value;
                }
                catch (Exception ex)
                {
                    LogHelper.WriteParmLog(ex, "设置开机启动失败");
                    MessageBox.Show("设置开机启动失败", "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                RaisePropertyChanged("IsAutoStart");
            }
        }

        public string Version { get; private set; }

        public RelayCommand SaveCommand { get; private set; }

        public UserInfoViewModel(Page page, Action tabAction)
        {
            this.page = page;
            this.tabAction = tabAction;
            UserName = StaticData.LoginUser.Name;
            UserPhone = StaticData.LoginUser.Phone;
            LstEnterprise = new List<EnterpriseModel> { new EnterpriseModel().Default };
            var ret = accountBiz.GetUserAllEnList(StaticData.LoginUser.Id);
            if (ret.Success && ret.Result != null)
                LstEnterprise.AddRange(ret.Result.Where(e => e.State == 1).Select(e => new EnterpriseModel { ID = e.ID, Code = e.Code, Name = e.Name, State = e.State, IsManager = e.IsManager, CreateDate = e.CreateDate }));
            SelectedEnterprise = LstEnterprise.FirstOrDefault(e => e.ID == StaticData.LoginUser.EnId) ?? LstEnterprise[0];
            isAutoStart = CfgHelper.IsRegeditKeyExit();
            Version = string.Format(Properties.Resources.version_str, "V" + GetType().Assembly.GetName().Version);
            SaveCommand = new RelayCommand(Save);
        }

        private void Save()
        {
            string name = (UserName ?? string.Empty).Trim(), phone = (UserPhone ?? string.Empty).Trim();
            if (name.Length == 0)
            {
                MessageBox.Show("请输入姓名", "提示信息", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (phone.Length > 0 && !RegexCheck.CheckTelNo(phone))
            {
                MessageBox.Show("请输入正确的手机号码", "提示信息", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            var en = SelectedEnterprise ?? LstEnterprise[0];
            var ret = accountBiz.UpdateClientInfo(new UpdateClientParam { ClientUserId = StaticData.LoginUser.Id, ClientUserName = name, ClientUserPhone = phone, EnID = en.ID, EnName = en.Name, EnCode = en.Code });
            if (!ret.Success)
            {
                MessageBox.Show(string.IsNullOrWhiteSpace(ret.Message) ? "保存失败！" : ret.Message, "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            StaticData.LoginUser.Name = name;
            StaticData.LoginUser.Phone = phone;
            StaticData.LoginUser.EnId = en.ID;
            StaticData.LoginUser.EnName = ret.Result == null ? string.Empty : ret.Result.Name;
            StaticData.EnInfo = ret.Result;
            var main = Window.GetWindow(page) as Main_Window;
            if (main != null)
                main.BindingUserInfoToWin();
            MessageBox.Show("保存成功！", "提示信息", MessageBoxButton.OK, MessageBoxImage.Information);
            tabAction?.Invoke();
        }
    }
}
