/*
 * Drives a WPF dialog that registers a new enterprise, or links to or joins an existing one, after
 * the contact phone is confirmed with an SMS-style verification code. The constructor builds two
 * timers and the commands, and the window's loaded command then resets the form, creates the
 * business objects and fills in the service-provider fields. Getting a code validates the name,
 * contact and phone, fetches the code, stores it in StaticData and starts a 120-second expiry
 * timer alongside a one-second button countdown. Submitting re-checks every field and consumes the
 * stored code. It then calls the create API, which may ask the user to confirm a second linking
 * step, and reports the outcome through the callback.
 */
#region

using System.Windows;
using System;
using System.Threading.Tasks;
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.BLL;
using CYSAVEX.Model.ApiRequestParam;
using CYSAVEX.Model.ApiResponseParam;
using CYSAVEX.Model;
using System.Timers;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;

#endregion

namespace CYSAVEX.Client.ViewModel
{
    /// <summary>
    /// 创建企业VM
    /// </summary>
    public class CreateEnterpriseViewModel : BaseViewModel
    {
        /// <summary>
        /// 错误提示框的高度
        /// </summary>
        double tipHeight;
        /// <summary>
        /// Every setter in this class raises PropertyChanged with a hard-coded name string, so
        /// renaming a property without changing its string silently breaks its XAML binding.
        /// </summary>
        public double TipHeight
        {
            get { return tipHeight; }
            set { tipHeight = value; RaisePropertyChanged("TipHeight"); }
        }
        /// <summary>
        /// 错误提示框的可见性
        /// </summary>
        Visibility showTipBorder;
        public Visibility ShowTipBorder
        {
            get { return showTipBorder; }
            set { showTipBorder = value; RaisePropertyChanged("ShowTipBorder"); }
        }

        /// <summary>
        /// 企业名称
        /// </summary>
        string enterpriseName;
        public string EnterpriseName
        {
            get { return enterpriseName; }
            set { enterpriseName = value; RaisePropertyChanged("EnterpriseName"); }
        }
        /// <summary>
        /// 联系人
        /// </summary>
        string linkMan;
        public string LinkMan
        {
            get { return linkMan; }
            set { linkMan = value; RaisePropertyChanged("LinkMan"); }
        }
        /// <summary>
        /// 企业联系电话
        /// </summary>
        string linkPhone;
        public string LinkPhone
        {
            get { return linkPhone; }
            set { linkPhone = value; RaisePropertyChanged("LinkPhone"); }
        }
        /// <summary>
        /// 验证码
        /// </summary>
        string verifyCode;
        public string VerifyCode
        {
            get { return verifyCode; }
            set { verifyCode = value; RaisePropertyChanged("VerifyCode"); }
        }
        /// <summary>
        /// 服务商代码
        /// </summary>
        string serviceCode;
        public string ServiceCode
        {
            get { return serviceCode; }
            set { serviceCode = value; RaisePropertyChanged("ServiceCode"); }
        }
        /// <summary>
        /// 服务商名称
        /// </summary>
        string serviceName;
        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; RaisePropertyChanged("ServiceName"); }
        }

        /// <summary>
        /// 手机号码正确图片的可见性
        /// </summary>
        Visibility phoneImgTrueVis;
        public Visibility PhoneImgTrueVis
        {
            get { return phoneImgTrueVis; }
            set { phoneImgTrueVis = value; RaisePropertyChanged("PhoneImgTrueVis"); }
        }
        /// <summary>
        /// 手机号码错误图片的可见性
        /// </summary>
        Visibility phoneImgFalseVis;
        public Visibility PhoneImgFalseVis
        {
            get { return phoneImgFalseVis; }
            set { phoneImgFalseVis = value; RaisePropertyChanged("PhoneImgFalseVis"); }
        }
        /// <summary>
        /// 姓名正确图片的可见性
        /// </summary>
        Visibility linkManImgTrueVis;
        public Visibility LinkManImgTrueVis
        {
            get { return linkManImgTrueVis; }
            set { linkManImgTrueVis = value; RaisePropertyChanged("LinkManImgTrueVis"); }
        }
        /// <summary>
        /// 姓名错误图片的可见性
        /// </summary>
        Visibility linkManImgFalseVis;
        public Visibility LinkManImgFalseVis
        {
            get { return linkManImgFalseVis; }
            set { linkManImgFalseVis = value; RaisePropertyChanged("LinkManImgFalseVis"); }
        }
        /// <summary>
        /// 企业名称正确图片的可见性
        /// </summary>
        Visibility enterpriseNameImgTrueVis;
        public Visibility EnterpriseNameImgTrueVis
        {
            get { return enterpriseNameImgTrueVis; }
            set { enterpriseNameImgTrueVis = value; RaisePropertyChanged("EnterpriseNameImgTrueVis"); }
        }
        /// <summary>
        /// 企业名称错误图片的可见性
        /// </summary>
        Visibility enterpriseNameImgFalseVis;
        public Visibility EnterpriseNameImgFalseVis
        {
            get { return enterpriseNameImgFalseVis; }
            set { enterpriseNameImgFalseVis = value; RaisePropertyChanged("EnterpriseNameImgFalseVis"); }
        }

        /// <summary>
        /// 验证码按钮的可用性
        /// </summary>
        bool enlableVerBtn;
        public bool EnlableVerBtn
        {
            get { return enlableVerBtn; }
            set { enlableVerBtn = value; RaisePropertyChanged("EnlableVerBtn"); }
        }
        /// <summary>
        /// 验证码按钮的显示内容
        /// </summary>
        string verifyContent;
        public string VerifyContent
        {
            get { return verifyContent; }
            set { verifyContent = value; RaisePropertyChanged("VerifyContent"); }
        }

        /// <summary>
        /// 是否显示提示
        /// </summary>
        bool isShowTips = false;
        /// <summary>
        /// 账号相关业务逻辑
        /// </summary>
        AccountBiz accountBiz = null;
        /// <summary>
        /// 主要的业务逻辑
        /// </summary>
        MainBiz mainBiz = null;
        /// <summary>
        /// 获取验证码计时器
        /// </summary>
        System.Timers.Timer VCTimer = null;
        /// <summary>
        /// 回调方法
        /// </summary>
        System.Action<bool> callback = null;

        /// <summary>
        /// 验证码倒计时基准值
        /// </summary>
        uint BaseContentTime = 120;
        /// <summary>
        /// 显示按钮倒计时
        /// </summary>
        System.Windows.Threading.DispatcherTimer contentTimer = null;


        /// <summary>
        /// 构造方法
        /// </summary>
        public CreateEnterpriseViewModel(Window win, bool showTips, Action<bool> callBack)
            : base(win)
        {
            mainWin = win;
            callback = callBack;

            // Only read when the window loads, where it picks between a 26-unit-high visible tip
            // border and a zero-height collapsed one.
            isShowTips = showTips;

            // When the window is null, InitializerBaseInfo returns early, so no timers or commands
            // are created and every command property stays null.
            InitializerBaseInfo();
        }


        #region Load form显示数据仓库
        /// <summary>
        /// 初始化基础信息
        /// </summary>
        void InitializerBaseInfo()
        {
            if (null == mainWin)
                return;
            // Both timers are built before any command exists, because GetVerifyCodeCommand starts
            // them and CheckVerifyCode stops them through VCTimer_Elapsed.
            SetVCTimer();
            SetContentTimer();

            RegisterCommand();
        }

        /// <summary>
        /// 注册方法
        /// </summary>
        void RegisterCommand()
        {
            #region
            this.CloseCEWinCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
            {
                this.CloseWindow();
            });
            #endregion

            #region
            this.CreateEnterpriseLoadedCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
            {
                this.LoaderBaseInfo();
            });
            #endregion

            #region
            this.CreateEnterpriseCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
            {
                // Submission stops at the first failing field; CheckInput has already moved focus
                // there and shown that field's error image.
                if (!this.CheckInput())
                    return;

                this.CreateEnterprise();
            });
            #endregion

            #region
            this.GetVerifyCodeCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
            {
                this.GetVerifyCode();
            });
            #endregion

            #region 文本框焦点离开事件
            this.TextBoxLostFocusCommand = new GalaSoft.MvvmLight.Command.RelayCommand<object>((arg) =>
            {
                // The command parameter is a field key from the view; only the three keys below
                // trigger a check, and any other value does nothing.
                string tempStr = arg.ToString();
                switch (tempStr)
                {
                    case "enterpriseName":
                        this.CheckName();
                        break;
                    case "linkMan":
                        this.CheckLinkMan();
                        break;
                    case "linkPhone":
                        this.CheckLinkPhone();
                        break;
                    default:
                        break;
                }
            });
            #endregion
        }

        /// <summary>
        /// 加载基础信息
        /// </summary>
        void LoaderBaseInfo()
        {
            // Runs on the window's loaded command, so it resets the form each time the window
            // loads.
            CommonTools.SetTextFocus("txtEnterpriseName", this.mainWin);

            if (this.isShowTips)
            {
                this.TipHeight = 26;
                this.ShowTipBorder = Visibility.Visible;
            }
            else
            {
                this.TipHeight = 0;
                this.ShowTipBorder = Visibility.Collapsed;
            }
            // The button label and enabled state set here are the same values VCTimer_Elapsed
            // restores when a code expires or is used.
            this.VerifyContent = "获取验证码";
            this.EnlableVerBtn = true;

            // Hidden keeps the layout space of both validation images, while the Check methods
            // later switch the unused image to Collapsed.
            this.PhoneImgFalseVis = System.Windows.Visibility.Hidden;
            this.PhoneImgTrueVis = System.Windows.Visibility.Hidden;

            this.LinkManImgFalseVis = System.Windows.Visibility.Hidden;
            this.LinkManImgTrueVis = System.Windows.Visibility.Hidden;

            this.EnterpriseNameImgFalseVis = System.Windows.Visibility.Hidden;
            this.EnterpriseNameImgTrueVis = System.Windows.Visibility.Hidden;

            // The business objects exist only after this point, so GetVerifyCode and
            // CreateEnterprise depend on the loaded command having run first.
            accountBiz = new AccountBiz();
            mainBiz = new MainBiz();


            this.InitServiceInfo();
        }

        /// <summary>
        /// 获取服务商信息
        /// </summary>
        void InitServiceInfo()
        {
            // A blank or missing InitServiceId setting selects the fixed default provider below;
            // any other value is looked up through the account API.
            string initSpId = CommonTools.ReadSysSetIniString("InitServiceId", string.Empty);
            if (string.IsNullOrWhiteSpace(initSpId))
            {
                this.ServiceCode = "02809999";
                this.ServiceName = "示例云总部";
            }
            else
            {
                //获取服务商信息
                ApiResult<SpRetParam> serRet = accountBiz.GetSpInfoByCode(initSpId);
                if (null == serRet || !serRet.Success || null == serRet.Result)
                {
                    // On failure ServiceCode and ServiceName keep their previous values, null on
                    // first load, so CheckServiceInfo later rejects submission without its own
                    // message.
                    MessageBox.Show("获取服务商信息出错");
                    LogHelper.WriteParmLog("获取服务商信息出错", "获取服务商信息出错", LogHelper.LogType.Error);
                    return;
                }

                this.ServiceCode = serRet.Result.code;
                this.ServiceName = serRet.Result.name;
            }
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        void GetVerifyCode()
        {
            //第一步，验证注册信息 
            if (!this.CheckName())
            {
                // The checks run in the same order as CheckInput but skip the verification code,
                // since that is what is being requested; each failure moves focus to the offending
                // box.
                CommonTools.SetTextFocus("txtEnterpriseName", this.mainWin);
                return;
            }
            if (!this.CheckLinkMan())
            {
                CommonTools.SetTextFocus("txtLinkMan", this.mainWin);
                return;
            }
            if (!this.CheckLinkPhone())
            {
                CommonTools.SetTextFocus("txtLinkPhone", this.mainWin);
                return;
            }

            //第二步，获取验证码,并缓存
            Task<string> getVerifyCodeTask = Task<string>.Factory.StartNew(() =>
            {
                // A null result, an unsuccessful call or a blank code all map to null, so the
                // caller needs only one blank check.
                ApiResult<string> codeRet = mainBiz.GetVerifyCode(this.LinkPhone);
                if (null == codeRet || !codeRet.Success || string.IsNullOrWhiteSpace(codeRet.Result))
                {
                    return null;
                }

                return codeRet.Result;
            });


            // WaitAll blocks the calling thread until the API call returns, so the rest of this
            // method runs in order, as if the call were synchronous.
            Task.WaitAll(getVerifyCodeTask);

            string resultStr = getVerifyCodeTask.Result;
            if (string.IsNullOrWhiteSpace(resultStr))
            {
                MessageBox.Show("获取验证码失败");
                return;
            }

            // The code is stored in the shared StaticData, and CheckVerifyCode compares the user's
            // entry against it rather than sending it back to the server.
            StaticData.VerifyCode = resultStr;
            // Both timers start together: VCTimer elapses once after 120000 ms, and contentTimer
            // ticks every second to count down on the button.
            this.VCTimer.Start();
            this.contentTimer.Start();

            //设置按钮状态
            this.EnlableVerBtn = false;
            CommonTools.SetTextFocus("txtVerifyCode", this.mainWin);
        }


        /// <summary>
        /// 配置创建按钮上的倒计时
        /// </summary>
        void SetContentTimer()
        {
            // A DispatcherTimer raises Tick on the window's thread, so the bound VerifyContent can
            // be set directly in the handler.
            this.contentTimer = new System.Windows.Threading.DispatcherTimer();
            this.contentTimer.Interval = TimeSpan.FromMilliseconds(1000);
            this.contentTimer.Tick += new EventHandler(ContentTimer_Tick);
        }
        void ContentTimer_Tick(object sender, EventArgs e)
        {
            // The current value is shown before it is decremented; starting from 120, the ticks at
            // 1 s, 2 s, ..., 120 s display 120, 119, ..., 1.
            this.VerifyContent = string.Format("获取验证码({0})", this.BaseContentTime);
            BaseContentTime--;
        }

        /// <summary>
        /// 配置获取验证码计时器
        /// </summary>
        void SetVCTimer()
        {
            // The existing timer is reused if one is already set, but the Elapsed handler is
            // attached on every call; InitializerBaseInfo calls this once.
            if (null == this.VCTimer)
            {
                this.VCTimer = new System.Timers.Timer();
            }

            // 120000 ms equals the 120-second countdown base, so the button label reaches 1 about
            // when the code expires.
            this.VCTimer.Interval = 120000;
            this.VCTimer.Elapsed += new ElapsedEventHandler(VCTimer_Elapsed);
        }
        /// <summary>
        /// Also called directly with null arguments by CheckVerifyCode to consume the code; the
        /// handler ignores both arguments. The System.Timers timer raises Elapsed on a pool thread,
        /// hence the marshalling below.
        /// </summary>
        void VCTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on the window's thread, as the countdown does, so no tick comes between.
            this.mainWin.Dispatcher.Invoke(new Action(() =>
            {
                // Clearing the stored code makes any later submission fail in CheckVerifyCode with
                // the expired-code message until a new code is fetched.
                StaticData.VerifyCode = null;
                this.VCTimer.Stop();

                this.EnlableVerBtn = true;
                this.VerifyContent = "获取验证码";
                this.contentTimer.Stop();
                // Resetting the countdown base only after stopping the tick timer means the next
                // code request starts again at 120.
                this.BaseContentTime = 120;
            }));
        }
        #endregion


        #region 创建企业
        /// <summary>
        /// 创建企业-入口
        /// </summary>
        void CreateEnterprise()
        {
            //组合参数
            CreateEnterpriseParam cep = new CreateEnterpriseParam();
            cep.AgentName = this.ServiceName;
            cep.AgentNumber = this.ServiceCode;
            cep.Name = this.EnterpriseName;
            cep.Phone = this.LinkPhone;
            cep.LinkMan = this.LinkMan;
            cep.Createdate = DateTime.Now;
            // This reads StaticData.LoginUser, so a user must already be logged in before this
            // dialog submits.
            cep.CreatorId = StaticData.LoginUser.Id;



            //第一步，创建企业

            ApiResult<CreateEnRetParam> createRet = this.accountBiz.CreateEnterprise(cep);
            // A failed first step reports false to the callback before showing the server's
            // message, or a generic one when the result or its message is empty.
            if (null == createRet || !createRet.Success || null == createRet.Result)
            {
                callback?.Invoke(false);
                MessageBox.Show(null == createRet || string.IsNullOrWhiteSpace(createRet.Message) ? "创建企业失败" : createRet.Message,
                                    "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // RetType 1 means the phone already belongs to a customer record, and 2 means it
            // belongs to an existing enterprise; each needs user confirmation and a second API
            // call. Any other value counts as a completed creation.
            switch (createRet.Result.RetType)
            {
                //手机号码在客户平台已存在
                case 1:
                    {
                        //询问是否关联客户
                        if (System.Windows.MessageBoxResult.OK != MessageBox.Show(
                        string.Format("您输入的手机号码在客户平台已存在，客户名称为【{0}】\r\n点击【确认】进行关联，点击【取消】进行修改",
                                             createRet.Result.CustName),
                                        "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question))
                            return;

                        //设置kylin关联参数
                        cep.RetType = 1;
                        // The same parameter object is sent again with RetType 1 and the customer
                        // identifiers from the first response, so the server links rather than
                        // creates.
                        cep.CustId = createRet.Result.CustId;
                        cep.CustCode = createRet.Result.CustCode;

                        //关联参数
                        ApiResult<bool> LinkRet = this.accountBiz.CreateEnterprise_Step2(cep);
                        if (null == LinkRet || !LinkRet.Success || !LinkRet.Result)
                        {
                            callback?.Invoke(false);
                            MessageBox.Show(null == LinkRet || string.IsNullOrWhiteSpace(LinkRet.Message) ? "关联客户失败" : LinkRet.Message,
                                    "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }

                        callback?.Invoke(true);
                        MessageBox.Show("关联客户成功",
                                     "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        // The close command is run only after the callback and the success
                        // message, so the caller hears the result before the window goes away.
                        CloseCEWinCommand.Execute(null);
                        break;

                    }
                //手机号码已属于已有企业
                case 2:
                    {
                        if (System.Windows.MessageBoxResult.OK != MessageBox.Show(
                                          string.Format("您输入的手机号码已经存在，企业名称为【{0}】\r\n点击【确认】进行加入，点击【取消】进行修改", createRet.Result.EnName),
                                          "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question))
                            return;

                        //设置kylin关联参数
                        cep.RetType = 2;
                        // Unlike case 1, joining also sends the existing enterprise's EnId along
                        // with the customer identifiers.
                        cep.EnId = createRet.Result.EnId;
                        cep.CustId = createRet.Result.CustId;
                        cep.CustCode = createRet.Result.CustCode;

                        //关联参数
                        ApiResult<bool> LinkRet = this.accountBiz.CreateEnterprise_Step2(cep);
                        if (null == LinkRet || !LinkRet.Success || !LinkRet.Result)
                        {
                            callback?.Invoke(false);
                            MessageBox.Show(null == LinkRet || string.IsNullOrWhiteSpace(LinkRet.Message) ? "加入企业失败" : LinkRet.Message,
                                                "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }

                        callback?.Invoke(true);
                        // A successful join is reported to the callback as true, even though the
                        // message says the request still awaits review.
                        MessageBox.Show("加入企业成功，待审核", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        CloseCEWinCommand.Execute(null);
                        break;
                    }
                // This covers RetType 0 and any unlisted value; no second call is made.
                default:
                    {
                        callback?.Invoke(true);
                        MessageBox.Show("创建企业成功",
                                     "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                        CloseCEWinCommand.Execute(null);
                        break;
                    }
            }
        }

        /// <summary>
        /// 检查录入信息
        /// </summary>
        bool CheckInput()
        {
            // Fields are checked top to bottom and the method stops at the first failure, so later
            // fields keep their previous validation images.
            if (!this.CheckName())
            {
                CommonTools.SetTextFocus("txtEnterpriseName", this.mainWin);
                return false;
            }
            if (!this.CheckLinkMan())
            {
                CommonTools.SetTextFocus("txtLinkMan", this.mainWin);
                return false;
            }
            if (!this.CheckLinkPhone())
            {
                CommonTools.SetTextFocus("txtLinkPhone", this.mainWin);
                return false;
            }
            // Runs after the field checks because it consumes the stored code; putting it earlier
            // would spend a code on a form that then fails for another field.
            if (!this.CheckVerifyCode())
            {
                CommonTools.SetTextFocus("txtVerifyCode", this.mainWin);
                return false;
            }
            // Fails without a message or focus change; a blank provider here comes from a failed
            // lookup in InitServiceInfo.
            if (!this.CheckServiceInfo())
                return false;

            return true;
        }

        /// <summary>
        /// 检查服务商信息
        /// </summary>
        bool CheckServiceInfo()
        {
            // Both the code and the name must be non-blank; the default branch of InitServiceInfo
            // always sets both.
            if (string.IsNullOrWhiteSpace(this.ServiceCode) ||
                string.IsNullOrWhiteSpace(this.ServiceName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 验证企业名称
        /// </summary>
        bool CheckName()
        {
            // Whitespace-only input counts as empty, so "   " shows the error image and returns
            // false.
            if (string.IsNullOrWhiteSpace(this.EnterpriseName))
            {
                this.EnterpriseNameImgFalseVis = System.Windows.Visibility.Visible;
                this.EnterpriseNameImgTrueVis = System.Windows.Visibility.Collapsed;

                return false;
            }
            else
            {
                this.EnterpriseNameImgFalseVis = System.Windows.Visibility.Collapsed;
                this.EnterpriseNameImgTrueVis = System.Windows.Visibility.Visible;
                return true;
            }
        }

        /// <summary>
        /// 验证联系人
        /// </summary>
        bool CheckLinkMan()
        {
            if (string.IsNullOrWhiteSpace(this.LinkMan))
            {
                this.LinkManImgFalseVis = System.Windows.Visibility.Visible;
                this.LinkManImgTrueVis = System.Windows.Visibility.Collapsed;

                return false;
            }
            else
            {
                this.LinkManImgFalseVis = System.Windows.Visibility.Collapsed;
                this.LinkManImgTrueVis = System.Windows.Visibility.Visible;
                return true;
            }
        }

        /// <summary>
        /// 验证联系电话
        /// </summary>
        bool CheckLinkPhone()
        {
            // The phone format rule lives in RegexCheck.CheckTelNo; this method only maps its
            // answer onto the two images.
            if (!RegexCheck.CheckTelNo(this.LinkPhone))
            {
                this.PhoneImgFalseVis = System.Windows.Visibility.Visible;
                this.PhoneImgTrueVis = System.Windows.Visibility.Collapsed;

                return false;
            }
            else
            {
                this.PhoneImgFalseVis = System.Windows.Visibility.Collapsed;
                this.PhoneImgTrueVis = System.Windows.Visibility.Visible;
                return true;
            }
        }

        /// <summary>
        /// 验证验证码
        /// </summary>
        bool CheckVerifyCode()
        {
            // The order of checks decides the message: an empty entry is reported first, then a
            // missing or expired stored code, then a mismatch.
            if (string.IsNullOrWhiteSpace(this.VerifyCode))
            {
                MessageBox.Show("请输入验证码");
                return false;
            }
            if (string.IsNullOrWhiteSpace(StaticData.VerifyCode))
            {
                MessageBox.Show("验证码已失效，请重新获取");
                return false;
            }

            // The comparison is an exact, case-sensitive string match, and surrounding spaces are
            // not trimmed.
            if (!StaticData.VerifyCode.Equals(this.VerifyCode))
            {
                MessageBox.Show("验证码错误，请重新获取");
                // A wrong entry also consumes the stored code, so the user must request a new one
                // rather than retry.
                VCTimer_Elapsed(null, null);
                return false;
            }

            // A matching code is consumed as well, making each code single-use, and the button
            // countdown is reset before creation starts.
            VCTimer_Elapsed(null, null);
            return true;
        }
        #endregion

        /// <summary>
        /// 创建企业窗口初始化命令
        /// </summary>
        public RelayCommand CreateEnterpriseLoadedCommand { get; set; }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public RelayCommand CloseCEWinCommand { get; private set; }

        /// <summary>
        /// 创建企业
        /// </summary>
        public RelayCommand CreateEnterpriseCommand { get; private set; }

        /// <summary>
        /// 获取验证码
        /// </summary>
        public RelayCommand GetVerifyCodeCommand { get; private set; }

        /// <summary>
        /// 文本框焦点离开
        /// </summary>
        public RelayCommand<object> TextBoxLostFocusCommand { get; private set; }
    }
}
