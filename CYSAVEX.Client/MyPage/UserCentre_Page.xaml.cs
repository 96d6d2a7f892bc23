/*
 * Shows and edits the logged-in client's profile and enterprise details in a WPF page, then
 * submits changes in the background. Page_Loaded fills the text boxes from the shared
 * StaticData.LoginUser and StaticData.EnInfo. Key handlers block non-numeric keys, and
 * TextBox_LostFocus and UpdateClientInfo mark each field with a tick or cross image. Only when
 * every rule passes does SubmitModify call AccountBiz on a worker task. A successful save writes
 * the new values back into StaticData and refreshes the owning Main_Window.
 */
using CYSAVEX.BLL;
using CYSAVEX.Common;
using CYSAVEX.Common.Api;
using CYSAVEX.Model;
using CYSAVEX.Model.ApiRequestParam;
using CYSAVEX.Model.ApiResponseParam;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Threading.Tasks;

namespace CYSAVEX.Client.MyPage
{
    /// <summary>
    /// UserCentre_Page.xaml 的交互逻辑
    /// </summary>
    public partial class UserCentre_Page : Page
    {
        /// <summary>
        /// Owning window; it must be assigned before a successful save, because SubmitModify calls
        /// BindingUserInfoToWin and ClickDialogueMenu on it.
        /// </summary>
        public Main_Window MainWindow { get; set; }
        public UserCentre_Page()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the form from shared login state each time the page loads, and resets the submit
        /// button to its idle caption and enabled state.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (StaticData.LoginUser != null)
            {
                // A non-blank InitId locks the agent box so the user cannot change it.
                if (!string.IsNullOrWhiteSpace(StaticData.LoginUser.InitId))
                {
                    this.AgentNumber_txt.IsEnabled = false;
                    this.AgentNumber_txt.Text = StaticData.LoginUser.InitId;
                }

                this.AccountNumber_txt.Text = StaticData.LoginUser.AccountNumber;
                this.ClientUserName_txt.Text = StaticData.LoginUser.Name;
                this.Phone_txt.Text = StaticData.LoginUser.Phone;
            }

            if (StaticData.EnInfo != null)
            {
                // Runs after the LoginUser block, so when EnInfo exists its Agentname overwrites
                // any InitId just written into the agent box, even though that box may already be
                // disabled.
                this.AgentNumber_txt.Text = StaticData.EnInfo.Agentname;
                this.ClientName_txt.Text = StaticData.EnInfo.Name;
            }

            CancelConnect_btn.Content = "提交";
            CancelConnect_btn.IsEnabled = true;

            //获取版本号
            version_lbl.Content = string.Format(Properties.Resources.version_str, GetCurrentVersion());
        }

        #region 事件处理
        /// <summary>
        /// 对电话输入框的上离控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Phone_txt_KeyDown(object sender, KeyEventArgs e)
        {
            // Allows only top-row and keypad digits, editing and navigation keys, plus the two
            // minus keys for the phone box; marking any other key handled stops it from reaching
            // the text box.
            if ((e.Key < Key.D0 || e.Key > Key.D9)
                && (e.Key < Key.NumPad0 || e.Key > Key.NumPad9)
                && e.Key != Key.Delete
                && e.Key != Key.Back
                && e.Key != Key.Tab
                && e.Key != Key.Return
                && e.Key != Key.Subtract
                && e.Key != Key.OemMinus
                && e.Key != Key.Left
                && e.Key != Key.Right)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Same filter as Phone_txt_KeyDown, but WPF raises this tunnelling preview event first, so
        /// keys are blocked here before the bubbling KeyDown.
        /// </summary>
        private void Phone_txt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key < Key.D0 || e.Key > Key.D9)
               && (e.Key < Key.NumPad0 || e.Key > Key.NumPad9)
               && e.Key != Key.Delete
               && e.Key != Key.Back
               && e.Key != Key.Tab
               && e.Key != Key.Return
               && e.Key != Key.Subtract
               && e.Key != Key.OemMinus
               && e.Key != Key.Left
               && e.Key != Key.Right)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 对经纪人输入框的上离控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AgentNumber_txt_KeyDown(object sender, KeyEventArgs e)
        {
            // Same as the phone filter minus both minus keys, so the agent box accepts only
            // digits.
            if ((e.Key < Key.D0 || e.Key > Key.D9)
                && (e.Key < Key.NumPad0 || e.Key > Key.NumPad9)
                && e.Key != Key.Delete
                && e.Key != Key.Back
                && e.Key != Key.Tab
                && e.Key != Key.Return
                && e.Key != Key.Left
                && e.Key != Key.Right)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Preview counterpart of the agent filter, with an identical key set.
        /// </summary>
        private void AgentNumber_txt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key < Key.D0 || e.Key > Key.D9)
              && (e.Key < Key.NumPad0 || e.Key > Key.NumPad9)
              && e.Key != Key.Delete
              && e.Key != Key.Back
              && e.Key != Key.Tab
              && e.Key != Key.Return
              && e.Key != Key.Left
              && e.Key != Key.Right)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 对登记人输入框的上离控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DogNumber_txt_KeyDown(object sender, KeyEventArgs e)
        {
            //数字键盘和数字，方向左右，退格，删除
            if ((e.Key < Key.D0 || e.Key > Key.D9)
                && (e.Key < Key.NumPad0 || e.Key > Key.NumPad9)
                && e.Key != Key.Delete
                && e.Key != Key.Back 
                && e.Key != Key.Tab
                && e.Key != Key.Return
                && e.Key != Key.Left
                && e.Key != Key.Right)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Preview counterpart of the registrant filter, digits only like the agent box.
        /// </summary>
        private void DogNumber_txt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key < Key.D0 || e.Key > Key.D9)
               && (e.Key < Key.NumPad0 || e.Key > Key.NumPad9)
               && e.Key != Key.Delete
              && e.Key != Key.Back
               && e.Key != Key.Tab
               && e.Key != Key.Return
               && e.Key != Key.Left
               && e.Key != Key.Right)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 对文本框进行输入验证
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Chooses the rule by the control's lowercased Name, so renaming a text box in XAML
            // silently moves it to the generic required-field rule.
            TextBox TB = ((TextBox)sender);
            if (TB.Name.ToLower() == "phone_txt")
            {//手机号码格式验证
                // The phone is required and must pass CheckTelNo; for example, a blank or
                // whitespace-only entry is marked as a failure.
                if (string.IsNullOrEmpty(TB.Text.Trim()) || !RegexCheck.CheckTelNo(TB.Text.Trim()))
                    InputCheckFalse(TB);
                else
                    InputCheckTrue(TB);
            }
            else if (TB.Name.ToLower() == "agentnumber_txt")
            {//经纪人格式验证
                // The agent number is optional: an empty box passes, and only a non-empty value
                // must pass CheckAgentNum.
                if (!string.IsNullOrEmpty(TB.Text.Trim()) && !RegexCheck.CheckAgentNum(TB.Text.Trim()))
                    InputCheckFalse(TB);
                else
                    InputCheckTrue(TB);
            }
            else if (TB.Name.ToLower() == "dognumber_txt")
            {//登记人格式验证
                // Optional like the agent number, but checked with CheckDogNum.
                if (!string.IsNullOrEmpty(TB.Text.Trim()) && !RegexCheck.CheckDogNum(TB.Text.Trim()))
                    InputCheckFalse(TB);
                else
                    InputCheckTrue(TB);
            }
            else
            {
                // Every other box wired to this handler only needs non-blank text.
                if (string.IsNullOrEmpty(TB.Text.Trim()))
                    InputCheckFalse(TB);
                else
                    InputCheckTrue(TB);
            }


        }
        /// <summary>
        /// 提交修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelConnect_btn_Click(object sender, RoutedEventArgs e)
        {
            UpdateClientInfo();
        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// 获取当前版本
        /// </summary>
        /// <returns></returns>
        private string GetCurrentVersion()
        {
            try
            {
                // Builds the full path of the running executable from the AppDomain base directory
                // and application name, then reads its file version.
                string sysPath = System.IO.Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, AppDomain.CurrentDomain.SetupInformation.ApplicationName);
                System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(sysPath);
                return string.Format("V{0}", info.FileVersion);
            }
            catch
            {
                // Any failure reading the version falls back to this fixed label instead of
                // throwing from Page_Loaded.
                return "V1.0.0.0";
            }
        }
        private void InputCheckTrue(FrameworkElement element)
        {
            // Relies on a fixed layout: the input sits in a Grid inside a DockPanel whose second
            // child is a Grid holding the status Image at index 0 and the error TextBlock at index
            // 1. A different layout makes these casts throw.
            Grid errorMsgGrid = (Grid)((DockPanel)((Grid)element.Parent).Parent).Children[1];
            ((Image)errorMsgGrid.Children[0]).Visibility = Visibility.Visible;
            ((TextBlock)errorMsgGrid.Children[1]).Visibility = Visibility.Hidden;
            ((Image)errorMsgGrid.Children[0]).Source = new BitmapImage(new Uri(@"/Resources/Images/true.png", UriKind.Relative));
        }
        /// <summary>
        /// Mirror of InputCheckTrue: the icon stays visible but shows the failure image, and the
        /// error text is shown.
        /// </summary>
        private void InputCheckFalse(FrameworkElement element)
        {
            Grid errorMsgGrid = (Grid)((DockPanel)((Grid)element.Parent).Parent).Children[1];
            ((Image)errorMsgGrid.Children[0]).Visibility = Visibility.Visible;
            ((TextBlock)errorMsgGrid.Children[1]).Visibility = Visibility.Visible;
            ((Image)errorMsgGrid.Children[0]).Source = new BitmapImage(new Uri(@"/Resources/Images/false.png", UriKind.Relative));
        }
        /// <summary>
        /// Validates the form, marking each field, and submits only when every rule passes; it
        /// reads StaticData.LoginUser.Id, so a user must be logged in.
        /// </summary>
        private void UpdateClientInfo()
        {
            UpdateClientParam model = new UpdateClientParam();
            model.ClientUserId = StaticData.LoginUser.Id;
            model.ClientUserName = this.ClientUserName_txt.Text.Trim();
            model.ClientUserPhone = this.Phone_txt.Text.Trim();
            model.AgentNumber = this.AgentNumber_txt.Text.Trim();
            model.DogNumber = this.DogNumber_txt.Text.Trim();
            model.EnName = this.ClientName_txt.Text.Trim();
            // These marks are only visual; the pass or fail decision is recomputed below from the
            // same trimmed values.
            if (string.IsNullOrEmpty(model.ClientUserName))
                InputCheckFalse(ClientUserName_txt);
            else
                InputCheckTrue(ClientUserName_txt);
            if (string.IsNullOrEmpty(model.ClientUserPhone) || !RegexCheck.CheckTelNo(model.ClientUserPhone))
                InputCheckFalse(Phone_txt);
            else
                InputCheckTrue(Phone_txt);
            if (!string.IsNullOrEmpty(model.AgentNumber) && !RegexCheck.CheckAgentNum(model.AgentNumber))
                InputCheckFalse(AgentNumber_txt);
            else
                InputCheckTrue(AgentNumber_txt);
            if (!string.IsNullOrEmpty(model.DogNumber) && !RegexCheck.CheckDogNum(model.DogNumber))
                InputCheckFalse(DogNumber_txt);
            else
                InputCheckTrue(DogNumber_txt);
            // At least one of agent or registrant number is required; when both are empty the
            // agent box takes the failure mark and the registrant box is cleared to a tick.
            if (string.IsNullOrEmpty(model.AgentNumber) && string.IsNullOrEmpty(model.DogNumber))
            {
                InputCheckFalse(AgentNumber_txt);
                InputCheckTrue(DogNumber_txt);
            }
            if (string.IsNullOrEmpty(model.EnName))
                InputCheckFalse(ClientName_txt);
            else
                InputCheckTrue(ClientName_txt);

            // isCheck set to true means validation failed. An empty ClientUserId also fails here
            // even though no field is marked for it.
            bool isCheck = false;
            // Example: name filled, valid phone, empty agent and registrant numbers fails on the
            // at-least-one rule, so nothing is submitted.
            if (string.IsNullOrEmpty(model.ClientUserId)
                     || string.IsNullOrEmpty(model.ClientUserName)
                     || string.IsNullOrEmpty(model.ClientUserPhone)
                     || !RegexCheck.CheckTelNo(model.ClientUserPhone)
                     || (string.IsNullOrEmpty(model.AgentNumber) && string.IsNullOrEmpty(model.DogNumber))
                     || (!string.IsNullOrEmpty(model.AgentNumber) && !RegexCheck.CheckAgentNum(model.AgentNumber))
                     || (!string.IsNullOrEmpty(model.DogNumber) && !RegexCheck.CheckDogNum(model.DogNumber)))
            {
                //实名制验证
                isCheck = true;
                
            }
            // The enterprise name is required in addition to the checks above.
            if (string.IsNullOrEmpty(model.EnName))   //客户名称验证
            {
                isCheck = true;    
            }
            if (isCheck)  //验证不通过返回
            {              
                return ;
            }
            SubmitModify(model);
        }
        /// <summary>
        /// Runs on the UI thread when reached from the click handler, so Invoke here executes
        /// immediately and disables the button to prevent a second submit while the request runs.
        /// </summary>
        private void SubmitModify(UpdateClientParam param)
        {
            Dispatcher.Invoke(new System.Action(() =>
            {
                CancelConnect_btn.Content = "正在提交…";
                CancelConnect_btn.IsEnabled = false;
            }));

            // The API call runs on a thread-pool task so the page stays responsive; any later
            // control access is marshalled back through Dispatcher.Invoke.
            Task.Factory.StartNew(() =>
            {
                AccountBiz biz = new AccountBiz();
                ApiResult<EnterpriseRetParam> result = biz.UpdateClientInfo(param);

                // On success the button stays disabled with its in-progress caption, since the
                // page is expected to be left via ClickDialogueMenu.
                if (result.Success)
                {
                    // Updates the shared login and enterprise state so the main window and later
                    // page loads show the saved values.
                    StaticData.LoginUser.Name = param.ClientUserName;
                    StaticData.LoginUser.Phone = param.ClientUserPhone;
                    StaticData.EnInfo = result.Result;
                    // The message box is shown from the worker thread, and the window refresh
                    // waits until it returns OK.
                    if (MessageBoxResult.OK == System.Windows.MessageBox.Show("保存成功！", "提示信息", MessageBoxButton.OK, MessageBoxImage.Information))
                    {
                        Dispatcher.Invoke(new System.Action(() =>
                        {
                            this.MainWindow.BindingUserInfoToWin();
                            this.MainWindow.ClickDialogueMenu("");
                        }));
                    }
                }
                else
                {
                    // On failure the button is restored so the user can edit and resubmit.
                    System.Windows.MessageBox.Show("保存失败！", "提示信息", MessageBoxButton.OK, MessageBoxImage.Error);
                    Dispatcher.Invoke(new System.Action(() =>
                    {
                        CancelConnect_btn.Content = "提交";
                        CancelConnect_btn.IsEnabled = true;
                    }));
                }
            });
        }
        #endregion
    }
}
