/*
 * Hosts the client's main window. The constructor loads app configuration into StaticData, opens
 * the WebSocket with the saved user id, wires screen-capture events and adds two handlers to a
 * shared MyTimer, returning at the first step that fails. Once loaded, the window registers for
 * in-app messages and the capture hotkey, shows the chat page and binds the signed-in user's
 * account summary. Menu clicks reset every menu border's style and then swap a page into
 * Main_Frame; only the chat page is kept across switches. Fatal setup errors, network loss, a
 * remote sign-in and a CloseClient message all end in WindowClose_Func, which kills the process.
 */
using System;
using System.Drawing.Imaging;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using CYSAVEX.BLL;
using CYSAVEX.Client.Helper;
using CYSAVEX.Client.MyPage;
using CYSAVEX.Client.UserControl;
using CYSAVEX.Client.ViewModel;
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.Common.Messager;
using CYSAVEX.Model.ApiResponseParam;
using RisCaptureLib;
using SocketModel;
using SocketSDK;

namespace CYSAVEX.Client
{
    /// <summary>
    /// 主窗体(所有的功能操作都在此窗体进行)
    /// </summary>
    public partial class Main_Window : Window
    {
        /// <summary>
        /// 是否因账号在异地登录而关闭
        /// </summary>
        private static bool loggedInElsewhere = false;

        //窗体页面(快捷聊天)
        Dialogue_Page _dialoguePage;
        /// <summary>
        /// Created on first access and then reused, so chat state survives menu switches. Its size
        /// is copied from Main_Frame only at that moment.
        /// </summary>
        public Dialogue_Page DialoguePage
        {
            get
            {
                if (_dialoguePage == null)
                {
                    _dialoguePage = new Dialogue_Page(this);
                    _dialoguePage.Width = Main_Frame.Width;
                    _dialoguePage.Height = Main_Frame.Height;
                }
                return _dialoguePage;
            }
        }

        //窗体页面(账户设置)
        UserInfo_Page _userInfoPage;
        /// <summary>
        /// Builds a new page on every read, so each visit to account settings starts fresh. The
        /// callback lets that page switch the window back to chat with no code.
        /// </summary>
        public UserInfo_Page UserInfoPage
        {
            get
            {
                _userInfoPage = new UserInfo_Page(() =>
                {
                    ClickDialogueMenu();
                });
                _userInfoPage.Width = Main_Frame.Width;
                _userInfoPage.Height = Main_Frame.Height;
                return _userInfoPage;
            }
        }
        //窗体页面(企业认证)
        EnterpriseAudit_Page _enterpriseAuditPage;
        /// <summary>
        /// A new instance is created and sized to Main_Frame on every read; the backing field only
        /// holds the latest one.
        /// </summary>
        public EnterpriseAudit_Page EnterpriseAuditPage
        {
            get
            {
                _enterpriseAuditPage = new EnterpriseAudit_Page();
                _enterpriseAuditPage.Width = Main_Frame.Width;
                _enterpriseAuditPage.Height = Main_Frame.Height;
                return _enterpriseAuditPage;
            }
        }
        //窗体页面(通话记录)
        Record_Page _recordPage;
        /// <summary>
        /// A fresh call-record page is created each time the menu is clicked, sized like the
        /// others.
        /// </summary>
        public Record_Page RecordPage
        {
            get
            {
                _recordPage = new Record_Page();
                _recordPage.Width = Main_Frame.Width;
                _recordPage.Height = Main_Frame.Height;
                return _recordPage;
            }
        }

        MyTimer _myTimer;
        /// <summary>
        /// 每5分钟执行一次的定时器
        /// </summary>
        public MyTimer MyTimer
        {
            // Created lazily, so that the constructor's Add call and CheckAuditUser register on
            // the same instance.
            get { if (_myTimer == null)_myTimer = new MyTimer();return _myTimer; }
        }

        #region 共通变量

        /// <summary>
        /// Shared by the constructor and both timer handlers for server calls.
        /// </summary>
        private BLL.AccountBiz accountBiz = new BLL.AccountBiz();
        private readonly ScreenCapture screenCapture = new ScreenCapture();
        #endregion


        #region 公共函数
        /// <summary>
        /// 窗体构造函数
        /// </summary>
        public Main_Window()
        {
            InitializeComponent();

            // The field is static, so it is reset here; otherwise it would keep a value left by an
            // earlier Main_Window in the same process.
            loggedInElsewhere = false;
            // Set before the timer handlers are added, since CheckAuditUser and the enterprise
            // menu cast DataContext to this view model to toggle IconVisi.
            this.DataContext = new Main_WindowViewModel(this);

            #region 获取配置信息
            try
            {
                // Must succeed before the WebSocket step, which reads host and port from
                // StaticData.CfgInfo. An unsuccessful result is turned into an exception so both
                // failure kinds share the catch below.
                var appConfig = accountBiz.GetAppConfigInfo();
                if (appConfig.Success)
                    StaticData.CfgInfo = appConfig.Result;
                else
                    throw new Exception(appConfig.Message);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "获取配置信息异常", CYSAVEX.Common.LogHelper.LogType.Error);
                // Dismissing the box with OK leads to WindowClose_Func, which ends the process.
                // The return keeps the remaining setup from running without configuration.
                if (MessageBoxResult.OK == MessageBox.Show(this, "获取配置信息异常，请退出后重新登录！", "提示信息", MessageBoxButton.OK, MessageBoxImage.Error))
                    WindowClose_Func();
                return;
            }
            #endregion  

            #region 初始化WS
            try
            {
                // The user id comes from the local settings ini. An empty or whitespace value
                // fails here, so no socket is opened without an identity.
                var userid = FileTools.ReadSysSetIniString("UserId", "");
                var host = StaticData.CfgInfo.WebSocketIp;
                var port = StaticData.CfgInfo.WebSocketPort;
                if (string.IsNullOrWhiteSpace(userid))
                    throw new Exception("客户端用户名为空");

                // MessageReceivedFunc becomes the callback for server pushes, such as a network
                // error or a sign-in elsewhere.
                WebSocketToClient.InitWebsocket(host, port, userid, MessageReceivedFunc, "");
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "初始化WebSocket异常", CYSAVEX.Common.LogHelper.LogType.Error);
                if (MessageBoxResult.OK == MessageBox.Show(this, "初始化系统服务[Socket]异常，请退出后重新登录！", "提示信息", MessageBoxButton.OK, MessageBoxImage.Error))
                    WindowClose_Func();
                return;
            }
            #endregion

            #region 截屏功能
            try
            {
                if (screenCapture == null)
                    screenCapture = new ScreenCapture();
                // Capture results arrive through these events rather than from StartCaputre. That
                // is why both handlers show the window again.
                screenCapture.ScreenCaptureCompleted += OnScreenCaptureCompleted;
                screenCapture.ScreenCaptureCancelled += OnScreenCaptureCancelled;
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "初始化捕捉屏幕功能失败", CYSAVEX.Common.LogHelper.LogType.Error);
                return;
            }
            #endregion

            #region 初始化5分钟执行一次的定时器

            try
            {
                // AddGetAgentInfoTime refreshes the user and enterprise data shown in the header.
                MyTimer.Add(AddGetAgentInfoTime);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "初始化系统失败", CYSAVEX.Common.LogHelper.LogType.Error);
                return;
            }
            #endregion

            // Adds a second handler to the same timer for the audit indicator. It is reached only
            // if every earlier step succeeded.
            CheckAuditUser();
        }

        /// <summary>
        /// 窗体加载完成
        /// </summary>
        private void Cysavex_Main_Loaded(object sender, RoutedEventArgs e)
        {
            //注册消息接收
            MessageManager.InitMessage(this, "Main_Window", HandleMainMessage);

            // Chat is the start page. Binding here expects StaticData.LoginUser to be filled
            // before the window loads.
            ClickDialogueMenu();
            BindingUserInfoToWin();
            //注册快捷键
            try
            {
                // A failure here only loses the capture shortcut; the window stays usable.
                HotKeyHelper.RegisterHotKey(this, CaptureScreenFunc);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "快捷键注册失败", CYSAVEX.Common.LogHelper.LogType.Error);
                MessageBox.Show(this, "快捷键注册失败！", "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 处理消息
        /// </summary>
        private void HandleMainMessage(object obj)
        {
            // The cast assumes every message sent under this key is a MessageEntity<MessageType>.
            // Any type other than CloseClient falls through to the exception below.
            MessageEntity<MessageType> msg = (MessageEntity<MessageType>)obj;
            switch (msg.MessageType)
            {
                case MessageType.CloseClient:
                    WindowClose_Func();
                    return;
            }
            throw new Exception("错误消息！");
        }

        /// <summary>
        /// 窗体按下鼠标左键调用此方法
        /// </summary>
        private void Cysavex_Main_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws InvalidOperationException when the left button is not down, for
                // example on a right click, so the exception is swallowed.
                this.DragMove();
            }
            catch { }
        }

        /// <summary>
        /// 窗体鼠标双击
        /// </summary>
        private void Cysavex_Main_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            WindowMax_Func();
        }

        /// <summary>
        /// 这是最大化和还原窗体的双击事件
        /// 如果使用的是layout_header_border.MouseLeftButtonDown+= 事件，在mousedown自动处理自动双击判断
        /// </summary>
        private void layout_header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Double clicks are detected by hand here: the header border's Tag holds the time of
            // the previous click.
            DateTime dtNow = DateTime.Now;
            object dtLast = layout_header_border.Tag;
            if (dtLast == null)
            {
                // With no earlier click, a time one day back makes the gap about 86,400,000 ms, so
                // a first click never counts as a double click.
                dtLast = DateTime.Now.AddDays(-1);
            }
            UInt64 timeSpan = Convert.ToUInt64((dtNow - Convert.ToDateTime(dtLast)).TotalMilliseconds);
            // Clicks at 10:00:00.000 and 10:00:00.200 give 200 ms. That is under the 300 ms limit,
            // so the window toggles between maximized and normal.
            if (timeSpan < 300)
                WindowMax_Func();
            // Stored after every click, toggled or not, so each click is compared only with the
            // one just before it.
            layout_header_border.Tag = DateTime.Now;
        }

        /// <summary>
        /// 最小化区域按下鼠标左键调用此方法
        /// </summary>
        private void min_grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// 窗体关闭按钮调用此方法
        /// </summary>
        private void close_btn_Click(object sender, RoutedEventArgs e)
        {
            // Close takes the normal window close path; it does not go through WindowClose_Func.
            this.Close();
        }

        /// <summary>
        /// 最小化窗体按钮调用此方法
        /// </summary>
        private void min_btn_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// 最大化窗体按钮调用此方法
        /// </summary>
        private void max_btn_Click(object sender, RoutedEventArgs e)
        {
            WindowMax_Func();
        }

        /// <summary>
        /// 在线充值按钮调用此方法
        /// </summary>
        private void onlinepay_btn_Click(object sender, RoutedEventArgs e)
        {
            OpenChange();
        }
        /// <summary>
        /// 设置菜单按钮调用此方法
        /// </summary>
        private void SettingMenu_Click(object sender, MouseButtonEventArgs e)
        {
            ClickUserCentreMenu();

        }

        /// <summary>
        /// 企业认证菜单按钮调用此方法
        /// </summary>
        private void EnterpriseMenu_Click(object sender, MouseButtonEventArgs e)
        {
            ClearAllMenuClick();
            enterprise_menu_border.Style = this.FindResource("left_menu_selected") as Style;
            Main_Frame.Content = EnterpriseAuditPage;
            Main_WindowViewModel win = this.DataContext as Main_WindowViewModel;
            // Hides the indicator that CheckAuditUser shows when users await review. The next
            // check in a fifth minute can show it again.
            win.IconVisi = Visibility.Collapsed;

        }

        /// <summary>
        /// 会话菜单按钮调用此方法
        /// </summary>
        private void DialogueMenu_Click(object sender, MouseButtonEventArgs e)
        {
            // An empty code leaves the chat page's current code unchanged.
            ClickDialogueMenu("");
        }

        #region 截屏时用到的方法

        /// <summary>
        /// 捕捉图像（区域截屏）
        /// </summary>
        public void CaptureScreenFunc()
        {
            // Read afresh on each capture. Convert.ToBoolean accepts only "True" or "False" in any
            // letter case and throws on anything else.
            bool isCutHide = Convert.ToBoolean(FileTools.ReadSysSetIniString("IsCutHide", "False"));
            // Hiding and capturing run on the UI thread through the Dispatcher, so callers such as
            // the hotkey path need not be on it.
            Application.Current.Dispatcher.Invoke(
            new Action(() =>
            {
                if (isCutHide)
                    this.Hide();

                screenCapture.StartCaputre();
            }));
        }

        /// <summary>
        /// 截屏完成前过程
        /// </summary>
        private void OnScreenCaptureCompleted(object sender, ScreenCapturedEventArgs e)
        {
            // Shows the window again in case IsCutHide hid it, then hands the bitmap to the chat
            // page. That page is created here if it was never opened.
            this.Show();
            DialoguePage.SetCutDataObject(e.Bmp);
        }

        /// <summary>
        /// 截图取消
        /// </summary>
        private void OnScreenCaptureCancelled(object sender, EventArgs e)
        {
            // After a cancelled capture, focus returns to this window along with visibility.
            this.Show();
            this.Focus();
        }

        /// <summary>
        /// 窗体消息处理
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam">ID</param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        protected virtual IntPtr WndProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                // Every WM_HOTKEY message starts a capture, whatever hotkey id it carries in
                // wParam.
                case (int)WM_HotKey.WM_HOTKEY:
                    CaptureScreenFunc();
                    break;
            }
            // Returning zero without setting handled leaves the message for other hooks.
            return IntPtr.Zero;
        }

        /// <summary>
        /// 注册热键
        /// </summary>
        /// <param name="Handle"></param>
        private void RegisterHotKey(IntPtr Handle)
        {
            //MOD_WIN  0x0008 //windows logo kay该控制只支持WIN7、VISTA系统
            //MOD_ALT         0x0001 //ALT key
            //MOD_CONTROL     0x0002 //CTRL key
            //MOD_SHIFT       0x0004 //SHIFT key
            bool retKey = NativeHotKey.RegisterHotKey(Handle, 101, (int)HotKeyModifiers.MOD_ALT + (int)HotKeyModifiers.MOD_CONTROL, (int)System.Windows.Forms.Keys.A);
            // The call uses id 101 and the summed modifiers MOD_ALT + MOD_CONTROL (0x1 + 0x2 =
            // 0x3), which gives Ctrl+Alt+A. A false result means another program holds that
            // combination.
            if (!retKey)
                MessageBox.Show("快捷键Ctrl+Alt+A被占用", "警告提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

        }
        #endregion

        #region 代码添加的窗体方法
        /// <summary>
        /// 定时获取最新代理人信息
        /// </summary>
        private void AddGetAgentInfoTime(object sender, EventArgs e)
        {
            // The server call runs off the UI thread, so a timer tick does not block the window.
            Task.Factory.StartNew(() =>
            {
                // Work happens only in minutes divisible by five, e.g. 10:15 but not 10:17. How
                // often ticks arrive is decided by MyTimer.
                if (DateTime.Now.Minute % 5 == 0)
                {
                    try
                    {
                        var res = accountBiz.GetUserOrEnInfo();
                        // On a null, failed or empty reply, the previous StaticData values are
                        // kept.
                        if (res != null && res.Success && res.Result != null)
                        {
                            StaticData.LoginUser = res.Result.UserInfo;
                            StaticData.EnInfo = res.Result.EnInfo;
                        }

                        // Controls may only be touched on the UI thread, so the rebind is
                        // marshalled back. It also runs after a failed reply, redrawing the data
                        // already held.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            BindingUserInfoToWin();
                        }));
                    }
                    catch { }
                }
            });
        }

        #endregion

        #region WebSocket 链接相关函数

        /// <summary>
        /// ws回调函数，接收的服务端发送的消息
        /// </summary>
        /// <param name="args"></param>
        private void MessageReceivedFunc(SendMessage args)//接收的服务端发送的消息，args.sendMsgType为消息类型，
        {
            // Message types other than NetError and LoginOut are ignored.
            switch (args.SendMsgType)
            {
                case SendType.NetError:
                    // The socket callback hands its UI work to the window's Dispatcher before
                    // showing any box or closing.
                    this.Dispatcher.Invoke(new Action(() =>
                        {
                            if (MessageBoxResult.OK == MessageBox.Show(this, "您的网络出现了异常，请退出后重新登录！", "提示信息", MessageBoxButton.OK, MessageBoxImage.Error))
                                WindowClose_Func();
                        }));
                    break;
                case SendType.LoginOut:

                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        // The flag is set before cleanup so that ClearResource(loggedInElsewhere) in
                        // WindowClose_Func knows the close was caused by a sign-in elsewhere.
                        loggedInElsewhere = true;

                        try
                        {
                            // Errors while closing the chat connection are ignored, so the user
                            // still sees the notice and the process still exits.
                            DialoguePage.CloseMsgConnection();
                        }
                        catch { }

                        if (MessageBoxResult.OK == MessageBox.Show(this, "当前账号在异地登录，即将退出！", "提示信息", MessageBoxButton.OK, MessageBoxImage.Error))
                            WindowClose_Func();
                    }));
                    break;
            }
        }
        #endregion

        #region 使用方法

        /// <summary>
        /// 绑定登录用户信息到当前页面
        /// </summary>
        public void BindingUserInfoToWin()
        {
            string custtip = string.Empty;

            // The first character of the name is the avatar text: a name "Ab" shows "A", and an
            // empty or null name shows nothing.
            custname_txtblock.Text = string.IsNullOrEmpty(StaticData.LoginUser.Name) ? string.Empty : StaticData.LoginUser.Name.Substring(0, 1);
            custname_lbl.Content = StaticData.LoginUser.Name ?? "";

            // Made visible first and collapsed again only on the trial branch below.
            custtime_lbl.Visibility = Visibility.Visible;

            // No enterprise id is shown as a trial: the remaining try count appears, and the value
            // text is cleared.
            if (string.IsNullOrWhiteSpace(StaticData.LoginUser.EnId))
            {
                custtip_lbl.Content = "剩余试用次数：" + StaticData.LoginUser.TryCount.ToString() + "次";
                custtime_lbl.Visibility = Visibility.Collapsed;
                hlText.Text = string.Empty;
            }
            else if (StaticData.EnInfo != null)
            {
                // BuyType picks the value text: a remaining count such as "12次" for number, or an
                // expiry date as yyyy-MM-dd for time. Other values, or a null EnInfo with an
                // enterprise id, leave the previous text in place.
                switch (StaticData.EnInfo.BuyType)
                {
                    case CYSAVEX.Model.ApiResponseParam.BuyType.number:
                        custtip = "剩余次数：";
                        custtip_lbl.Content = custtip;
                        hlText.Text = StaticData.EnInfo.Remaincount.ToString() + "次";
                        break;
                    case CYSAVEX.Model.ApiResponseParam.BuyType.time:
                        custtip = "到期日期：";
                        custtip_lbl.Content = custtip;
                        hlText.Text = StaticData.EnInfo.Expirationdate.ToString("yyyy-MM-dd") ?? "";
                        break;
                }
            }
        }

        /// <summary>
        /// 窗体关闭方法
        /// </summary>
        private void WindowClose_Func()
        {
            // Cleanup errors are only logged and cannot stop the exit, because the process is
            // killed in the finally block.
            try
            {
                try
                {
                    //隐藏窗体
                    this.Hide();
                    // The flag tells the chat page whether the close came from a sign-in
                    // elsewhere. Reading DialoguePage creates the page if it was never shown.
                    DialoguePage.ClearResource(loggedInElsewhere);
                    WebSocketToClient.CloseConnection();
                }
                catch (Exception ex)
                {
                    LogHelper.WriteParmLog(ex, "退出客户端程序异常", CYSAVEX.Common.LogHelper.LogType.Error);
                }
            }
            finally
            {
                System.Diagnostics.Process ps = System.Diagnostics.Process.GetCurrentProcess();
                // Kill ends the process at once, so no window Closing handlers and no code after
                // this call run.
                ps.Kill();
            }
        }

        /// <summary>
        /// 窗体最大化方法
        /// </summary>
        private void WindowMax_Func()
        {
            // Each call flips between maximized and normal, so the button, a double click on the
            // window and a double click on the header share one toggle.
            if (this.WindowState != System.Windows.WindowState.Maximized)
                this.WindowState = System.Windows.WindowState.Maximized;
            else
                this.WindowState = System.Windows.WindowState.Normal;
        }

        /// <summary>
        /// 初始化客服系统SDK
        /// </summary>
        private void InitCustomerServiceSDK_Func()
        {

        }

        /// <summary>
        /// 查找可视化树的对象函数
        /// </summary>
        private T GetChildObject<T>(DependencyObject obj, string name) where T : FrameworkElement
        {
            //缓存上次处理对象，避免重复
            DependencyObject lastObj = null;

            //遍历可视化树找到点击的位置对象
            for (int i = 0; i <= (VisualTreeHelper.GetChildrenCount(obj) - 1); i++)
            {
                // Depth-first search: each child is tested before its own descendants, and the
                // first match is returned. An empty name matches any element of type T.
                lastObj = VisualTreeHelper.GetChild(obj, i);
                if (lastObj is T && (((T)lastObj).Name == name | string.IsNullOrEmpty(name)))
                {
                    return (T)lastObj;
                }
                else
                {
                    var tempchild = GetChildObject<T>(lastObj, name);
                    if (tempchild != null)
                    {
                        return tempchild;
                    }
                }
            }
            // Returned when nothing in this subtree matches.
            return null;
        }

        /// <summary>
        /// 点击会话功能菜单
        /// </summary>
        public void ClickDialogueMenu(string codeDn="")
        {
            ClearAllMenuClick();
            chat_menu_border.Style = this.FindResource("left_menu_selected") as Style;

            Main_Frame.Content = DialoguePage;

            // Opening chat stops the taskbar flashing.
            FlashingTool.FlashingObj().StopFlashing();//关闭任务栏闪烁
            if (!string.IsNullOrEmpty(codeDn))
            {
                // A non-empty code is passed to the chat page after it is shown in the frame.
                DialoguePage.ResetCodeDn(codeDn);
            }
        }

        /// <summary>
        /// 点击用户中心功能菜单
        /// </summary>
        public void ClickUserCentreMenu()
        {
            ClearAllMenuClick();
            setting_menu_border.Style = this.FindResource("left_menu_selected") as Style; ;
            // A new settings page is built on each click; see UserInfoPage.
            Main_Frame.Content = UserInfoPage;
        }

       
        /// <summary>
        /// 其他菜单去掉高亮显示
        /// </summary>
        private void ClearAllMenuClick()
        {
            // Every menu border is reset, so only the one styled afterwards shows as selected.
            chat_menu_border.Style = this.FindResource("left_menu") as Style;
            setting_menu_border.Style = this.FindResource("left_menu") as Style;
            pay_menu_border.Style = this.FindResource("left_menu") as Style;
            enterprise_menu_border.Style = this.FindResource("left_menu") as Style;
            record_menu_border.Style = this.FindResource("left_menu") as Style;
        }
        #endregion

        /// <summary>
        /// 点击通话记录菜单
        /// </summary>
        private void Record_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ClearAllMenuClick();
            record_menu_border.Style = this.FindResource("left_menu_selected") as Style;
            Main_Frame.Content = RecordPage;
        }

        /// <summary>
        /// 点击充值菜单
        /// </summary>
        private void PayMenu_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            OpenChange();
        }
        /// <summary>
        /// 充值弹窗
        /// </summary>
        public void OpenChange()
        {
            // The menu and the recharge button both open the recharge dialog through this shared
            // helper instance.
            ChangeBalanceHelper.Instance.OpenChange();
        }

        /// <summary>
        /// 时效详情
        /// </summary>
        private void custtime_hl_Click(object sender, RoutedEventArgs e)
        {
            PromptWindow.AccountBalance_Win win = new PromptWindow.AccountBalance_Win();
            // Modal: this window waits until the balance window is closed.
            win.ShowDialog();
        }

        /// <summary>
        /// 检测是否有要审核的用户
        /// </summary>
        private void CheckAuditUser()
        {
            // Shares the timer with AddGetAgentInfoTime, but calls the server directly inside the
            // handler instead of starting a task.
            MyTimer.Add((object sender, EventArgs e) =>
            {
                if (DateTime.Now.Minute % 5 == 0)
                {
                    Main_WindowViewModel win = this.DataContext as Main_WindowViewModel;
                    // Queries with the signed-in user's id. A null, failed or false reply hides
                    // the indicator; only a successful true reply shows it.
                    var res = accountBiz.CheckAuditUsers(StaticData.LoginUser.Id);
                    if ( res != null && res.Success && res.Result)
                    {
                        win.IconVisi = Visibility.Visible;
                    }
                    else
                    {
                        win.IconVisi = Visibility.Collapsed;
                    }
                }
            });
        }
        #endregion
    }
}
