using System;
using System.Windows;
using CYSAVEX.BLL;
using CYSAVEX.Client.Helper;
using CYSAVEX.Common.Api;
using CYSAVEX.Model.ApiRequestParam;
using CYSAVEX.Model.ApiResponseParam;
using CYSAVEX.Model.Enum;
using GalaSoft.MvvmLight.Threading;

namespace CYSAVEX.Client
{
    /// <summary>
    /// 程序入口：登录后打开主窗体。
    /// 登录方式依次为：其他程序带软件类型与跳转码启动（CYSAVEX.Client.exe GCS 跳转码）、
    /// 已保存的微信OpenId自动登录、微信扫码登录
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            DispatcherHelper.Initialize();

            var user = SignIn(e.Args);
            if (user == null)
            {
                Shutdown();
                return;
            }
            FileTools.WriteSysSetIniString("UserId", user.Id);
            FileTools.WriteSysSetIniString("OpenId", user.WeChatOpenId ?? string.Empty);
            var info = new AccountBiz().GetUserOrEnInfo();
            StaticData.LoginUser = info.Success && info.Result != null ? info.Result.UserInfo : user;
            StaticData.EnInfo = info.Success && info.Result != null ? info.Result.EnInfo : null;

            MainWindow = new Main_Window();
            MainWindow.Show();
        }

        private static LoginRetParam SignIn(string[] args)
        {
            SoftType softType;
            if (args.Length >= 2 && Enum.TryParse(args[0], out softType))
            {
                var jump = LoginBiz.OpenLoginOrRegister(softType, args[1]);
                if (jump.Success)
                    return jump.Result;
                MessageBox.Show("跳转登录失败：" + jump.Message, "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            string openId = FileTools.ReadSysSetIniString("OpenId", string.Empty);
            if (!string.IsNullOrWhiteSpace(openId))
            {
                ApiResult<LoginRetParam> auto = new LoginBiz().WeChatAutoLogin(new LoginParam { OpenId = openId });
                if (auto.Success)
                    return auto.Result;
            }

            var login = new WeChatLogin_Window();
            return login.ShowDialog() == true ? login.LoginUser : null;
        }
    }
}
