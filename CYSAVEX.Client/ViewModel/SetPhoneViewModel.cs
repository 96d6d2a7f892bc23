using System;
using System.Windows;
using CYSAVEX.BLL;
using CYSAVEX.Model.ApiRequestParam;
using GalaSoft.MvvmLight.Command;

namespace CYSAVEX.Client.ViewModel
{
    /// <summary>
    /// 补填手机号码：保存到账户后交给回调（语音协助用这个号码）
    /// </summary>
    public class SetPhoneViewModel : BaseViewModel
    {
        private readonly Action<string> callBack;
        private string phone;
        private string tipMsg;

        public string Phone
        {
            get { return phone; }
            set { phone = value; RaisePropertyChanged("Phone"); }
        }

        public string TipMsg
        {
            get { return tipMsg; }
            set { tipMsg = value; RaisePropertyChanged("TipMsg"); }
        }

        public RelayCommand ConfirmCommand { get; private set; }
        public RelayCommand CloseCommand { get; private set; }

        public SetPhoneViewModel(Window win, Action<string> callBack) : base(win)
        {
            this.callBack = callBack;
            ConfirmCommand = new RelayCommand(Confirm);
            CloseCommand = new RelayCommand(CloseWindow);
        }

        private void Confirm()
        {
            string number = (Phone ?? string.Empty).Trim();
            if (!RegexCheck.CheckTelNo(number))
            {
                TipMsg = "请输入正确的手机号码";
                return;
            }
            var ret = new AccountBiz().UpdateClientInfo(new UpdateClientParam
            {
                ClientUserId = StaticData.LoginUser.Id,
                ClientUserName = StaticData.LoginUser.Name,
                ClientUserPhone = number,
                EnID = StaticData.LoginUser.EnId ?? string.Empty
            });
            if (!ret.Success)
            {
                TipMsg = string.IsNullOrWhiteSpace(ret.Message) ? "保存手机号码失败" : ret.Message;
                return;
            }
            StaticData.LoginUser.Phone = number;
            CloseWindow();
            callBack?.Invoke(number);
        }
    }
}
