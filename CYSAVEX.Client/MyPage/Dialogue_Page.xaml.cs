using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using CYSAVEX.BLL;
using CYSAVEX.Client.Alert_Win;
using CYSAVEX.Client.Async;
using CYSAVEX.Client.Helper;
using CYSAVEX.Client.PromptWindow;
using CYSAVEX.Client.ViewModel;
using CYSAVEX.Client.ViewModel.TipViewModel;
using CYSAVEX.Common;
using CYSAVEX.Common.Cache;
using CYSAVEX.Common.Messager;
using CYSAVEX.MelvoTor.Model;
using CYSAVEX.Model;

namespace CYSAVEX.Client.MyPage
{
    /// <summary>
    /// 会话页：未接通人工时消息发给机器人；转人工后排队、接通、聊天、转接、结束并评价；
    /// 接通后可申请或应答语音协助与远程协助，发送截图、图片与文件。
    /// SDK的回调在工作线程上到达，经Dispatcher更新界面。
    /// </summary>
    public partial class Dialogue_Page : Page
    {
        private static Dialogue_Page current;
        private readonly Main_Window mainWindow;
        private ConnectState state = ConnectState.Ready;
        /// <summary>
        /// 语音协助已申请或已接通
        /// </summary>
        private bool phoneOn;
        /// <summary>
        /// 远程协助：0 无，1 已申请，2 已接通
        /// </summary>
        private int rdpState;
        private string agentName = "客服";

        public ObservableCollection<MsgModel> MsgList { get; private set; }

        public string CustId
        {
            get { return StaticData.LoginUser.Id; }
        }

        public string AgentId { get; private set; }

        public Dialogue_Page(Main_Window mainWindow)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;
            current = this;
            MsgList = new ObservableCollection<MsgModel>();
            DataContext = this;
            MessageManager.InitMessage(this, "Dialogue_Page", HandleMessage);
            AddMsg(new MsgModel { MsgType = MsgType.Robot, MsgTitle = "智能客服", MsgContent = "您好，我是智能客服，请直接输入您的问题；需要人工服务请点击“转人工客服”。", MsgTime = DateTime.Now });
            try
            {
                CustomerSdkHelper_Mibenia.CreateSDK(this);
                CustomerSdkHelper_Mibenia.CustLogin(StaticData.LoginUser.Name);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "客服服务初始化失败");
                tip_txt.Text = "客服服务初始化失败，请重新登录";
            }
            ShowState(ConnectState.Ready, null);
        }

        #region 供其他界面调用
        /// <summary>
        /// 消息的状态（如文件已下载）变化后重新显示消息列表
        /// </summary>
        public static void RefreshMsgList()
        {
            var page = current;
            if (page != null)
                page.Dispatcher.Invoke(new Action(() => CollectionViewSource.GetDefaultView(page.MsgList).Refresh()));
        }

        /// <summary>
        /// 截图放入输入框，随消息作为图片发送
        /// </summary>
        public void SetCutDataObject(Bitmap bitmap)
        {
            string path = Path.Combine(Path.GetTempPath(), "caldafen", "cut_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            bitmap.Save(path, ImageFormat.Png);
            var image = new System.Windows.Controls.Image { Source = WpfTools.BitmapToBitmapImage(bitmap), MaxWidth = 120, MaxHeight = 120, Tag = path };
            new InlineUIContainer(image, input_richtextbox.CaretPosition.GetInsertionPosition(LogicalDirection.Forward));
            input_richtextbox.Focus();
        }

        /// <summary>
        /// 换一个人工会话：结束进行中的服务后重新请求人工服务
        /// </summary>
        public void ResetCodeDn(string codeDn)
        {
            CustomerSdkHelper_Mibenia.DropServiceRequestEx();
            RequestService();
        }

        public void CloseMsgConnection()
        {
            CustomerSdkHelper_Mibenia.CloseMsgConnection();
        }

        /// <summary>
        /// 释放SDK；flag为true（在别处登录）时不退出排队
        /// </summary>
        public void ClearResource(bool flag)
        {
            CustomerSdkHelper_Mibenia.Dispose(flag);
        }
        #endregion

        #region 消息
        private void HandleMessage(object obj)
        {
            var msg = (MessageEntity<MessageType>)obj;
            if (msg.MessageType == MessageType.ClickRecommendMsg && msg.Message != null)
                SendText(msg.Message.ToString(), false);
        }

        private void RunOnUI(Action action)
        {
            Dispatcher.BeginInvoke(action);
        }

        private void AddMsg(MsgModel model)
        {
            MsgList.Add(model);
            msg_scrollviewer.ScrollToEnd();
        }

        private void Tip(string text)
        {
            RunOnUI(() => tip_txt.Text = text);
        }

        private void ShowState(ConnectState newState, string text)
        {
            state = newState;
            if (newState != ConnectState.Connected)
            {
                phoneOn = false;
                rdpState = 0;
            }
            if (text != null)
                tip_txt.Text = text;
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            bool connected = state == ConnectState.Connected;
            service_btn.Visibility = Show(!connected && state != ConnectState.Queuing);
            cancelqueue_btn.Visibility = Show(state == ConnectState.Queuing);
            phone_btn.Visibility = Show(connected && !phoneOn);
            hangup_btn.Visibility = Show(connected && phoneOn);
            rdp_btn.Visibility = Show(connected && rdpState == 0);
            cancelrdp_btn.Visibility = Show(connected && rdpState == 1);
            closerdp_btn.Visibility = Show(connected && rdpState == 2);
            end_btn.Visibility = Show(connected);
        }

        private static Visibility Show(bool visible)
        {
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 文字消息：发给坐席，或问机器人
        /// </summary>
        private void SendText(string text, bool toAgent)
        {
            AddMsg(new MsgModel { MsgType = MsgType.Send, MsgTitle = StaticData.LoginUser.Name, MsgContent = text, MsgTime = DateTime.Now });
            var sendModel = new SendContentModel(text) { MsgTitle = StaticData.LoginUser.Name };
            CustomerSdkHelper_Mibenia.SendChatMessage(sendModel, toAgent);
        }

        /// <summary>
        /// 发送输入框内容：文字一条，截图各作为一张图片
        /// </summary>
        private void Send()
        {
            var text = new StringBuilder();
            var pictures = input_richtextbox.Document.Blocks.OfType<Paragraph>().SelectMany(p =>
            {
                if (text.Length > 0) text.AppendLine();
                return p.Inlines.Select(inline =>
                {
                    if (inline is Run) text.Append(((Run)inline).Text);
                    else if (inline is LineBreak) text.AppendLine();
                    var image = inline is InlineUIContainer ? ((InlineUIContainer)inline).Child as System.Windows.Controls.Image : null;
                    return image == null ? null : image.Tag as string;
                }).ToList();
            }).Where(p => p != null).ToList();
            if (text.ToString().Trim().Length == 0 && pictures.Count == 0)
                return;
            if (pictures.Count > 0 && state != ConnectState.Connected)
            {
                tip_txt.Text = "接通人工客服后才能发送图片";
                return;
            }
            input_richtextbox.Document.Blocks.Clear();
            if (text.ToString().Trim().Length > 0)
                SendText(text.ToString().Trim(), state == ConnectState.Connected);
            foreach (var picture in pictures)
                SendFile(picture, ContentType.Pic);
        }

        /// <summary>
        /// 图片或文件：上传到文件存储后，把图片地址或文件信息发给坐席
        /// </summary>
        private void SendFile(string localPath, ContentType type)
        {
            var model = new MsgModel { MsgType = MsgType.Send, ContentType = type, MsgTitle = StaticData.LoginUser.Name, MsgTime = DateTime.Now, LocalFilePath = localPath, Status = FileStatus.step1 };
            try
            {
                string ossFileName = DialogueAsyncFunc.UploadFile_Func(localPath);
                model.MsgContent = type == ContentType.Pic
                    ? DialogueAsyncFunc.GetFileOssUrl_Func(ossFileName)
                    : CommonTools.SerializeObjectJsonTo(new ShowFileContent { FileNmme = Path.GetFileName(localPath), OssFileName = ossFileName });
                CustomerSdkHelper_Mibenia.SendChatMessage(new SendContentModel(model.MsgContent, type == ContentType.Pic ? SendContentType.Pic : SendContentType.File) { MsgTitle = StaticData.LoginUser.Name }, true);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "发送文件失败");
                model.MsgContent = type == ContentType.Pic ? "发送失败" : CommonTools.SerializeObjectJsonTo(new ShowFileContent { FileNmme = Path.GetFileName(localPath) });
                model.Status = FileStatus.step2;
            }
            AddMsg(model);
        }

        private void AddRobotAnswer(MyChatMessageEventArgs e)
        {
            var content = CommonTools.DeserializeJsonToObject<SendContentModel>(e.Message);
            var answer = e.AliRobotResut != null && e.AliRobotResut.Messages != null ? e.AliRobotResut.Messages.FirstOrDefault() : null;
            var model = new MsgModel
            {
                MsgType = MsgType.Robot,
                MsgTitle = "智能客服",
                MsgTime = DateTime.Now,
                MsgContent = string.IsNullOrWhiteSpace(content.MsgContent) ? "抱歉，暂时无法回答，您可以转人工客服。" : content.MsgContent,
                MoreContent = answer != null && answer.Knowledge != null && !string.IsNullOrWhiteSpace(answer.Knowledge.Content) ? answer.Knowledge.Content : null,
                LstRecommends = answer != null && answer.Recommends != null ? answer.Recommends.Select(r => new RecommendContent { RecommendTitle = r.Title }).ToList() : null
            };
            AddMsg(model);
        }

        /// <summary>
        /// 坐席的消息：发送模型的JSON（文字、图片地址或文件信息），或是纯文本
        /// </summary>
        private void AddAgentMsg(string message)
        {
            SendContentModel content = null;
            try { content = CommonTools.DeserializeJsonToObject<SendContentModel>(message); }
            catch { }
            if (content == null || content.MsgContent == null)
                content = new SendContentModel(message);
            AddMsg(new MsgModel
            {
                MsgType = MsgType.Receive,
                ContentType = content.SendContentType == SendContentType.Pic ? ContentType.Pic : content.SendContentType == SendContentType.File ? ContentType.File : ContentType.Chat,
                MsgTitle = string.IsNullOrWhiteSpace(content.MsgTitle) ? agentName : content.MsgTitle,
                MsgContent = content.MsgContent,
                MsgTime = DateTime.Now
            });
            if (!mainWindow.IsActive && FlashingTool.FlashingObj() != null)
                FlashingTool.FlashingObj().StartFlash();
        }
        #endregion

        #region 按钮
        private void send_btn_Click(object sender, RoutedEventArgs e)
        {
            Send();
        }

        /// <summary>
        /// Enter发送，Shift+Enter换行
        /// </summary>
        private void input_richtextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && (Keyboard.Modifiers & ModifierKeys.Shift) == 0)
            {
                e.Handled = true;
                Send();
            }
        }

        private void cut_btn_Click(object sender, RoutedEventArgs e)
        {
            mainWindow.CaptureScreenFunc();
        }

        private void file_btn_Click(object sender, RoutedEventArgs e)
        {
            if (state != ConnectState.Connected)
            {
                tip_txt.Text = "接通人工客服后才能发送文件";
                return;
            }
            var dialog = new Microsoft.Win32.OpenFileDialog();
            if (dialog.ShowDialog() == true)
                SendFile(dialog.FileName, ContentType.File);
        }

        private void service_btn_Click(object sender, RoutedEventArgs e)
        {
            RequestService();
        }

        private void RequestService()
        {
            tip_txt.Text = "正在请求人工服务…";
            CustomerSdkHelper_Mibenia.CreateServiceRequest();
        }

        private void cancelqueue_btn_Click(object sender, RoutedEventArgs e)
        {
            CustomerSdkHelper_Mibenia.CancelServiceQueuing();
        }

        private void end_btn_Click(object sender, RoutedEventArgs e)
        {
            new TipWin(new TipBaseViewModel("结束服务", "确定结束本次服务吗？", "确定", true, "取消", true, true, () => RunOnUI(CustomerSdkHelper_Mibenia.DropServiceRequest))).ShowDialog();
        }

        private void phone_btn_Click(object sender, RoutedEventArgs e)
        {
            WithPhone(() =>
            {
                CustomerSdkHelper_Mibenia.RequestPhoneSupport();
                phoneOn = true;
                ShowState(state, "已申请语音协助，请等待客服来电");
            });
        }

        /// <summary>
        /// 语音协助需要手机号码，没有时先补填
        /// </summary>
        private void WithPhone(Action action)
        {
            if (string.IsNullOrWhiteSpace(StaticData.LoginUser.Phone))
                new SetPhone_Win(phone => action()).ShowDialog();
            else
                action();
        }

        private void hangup_btn_Click(object sender, RoutedEventArgs e)
        {
            CustomerSdkHelper_Mibenia.ClosePhoneSupport();
            phoneOn = false;
            ShowState(state, "语音协助已挂断");
        }

        private void rdp_btn_Click(object sender, RoutedEventArgs e)
        {
            CustomerSdkHelper_Mibenia.RequestRDPSupport();
            rdpState = 1;
            ShowState(state, "已申请远程协助，请等待客服接受");
        }

        private void cancelrdp_btn_Click(object sender, RoutedEventArgs e)
        {
            CustomerSdkHelper_Mibenia.CancelRDPSupport();
            rdpState = 0;
            ShowState(state, "已取消远程协助");
        }

        private void closerdp_btn_Click(object sender, RoutedEventArgs e)
        {
            CustomerSdkHelper_Mibenia.CloseRdpSupport();
            rdpState = 0;
            ShowState(state, "远程协助已结束");
        }
        #endregion

        #region SDK回调
        /// <summary>
        /// 申请人工服务前检查是否还有余额或试用次数
        /// </summary>
        public bool CheckAllowInto()
        {
            var ret = new AccountBiz().AuthRequestLegal(StaticData.LoginUser.Id);
            return ret.Success && ret.Result;
        }

        public void NotAllowIntoEvent()
        {
            tip_txt.Text = "余额不足，无法申请人工服务";
            new BalancePrompt_Win(() => ChangeBalanceHelper.Instance.OpenChange()).ShowDialog();
        }

        public void UserLoggedIn_Func(object sender, EventArgs e)
        {
            LogHelper.WriteParmLog(StaticData.LoginUser.Name, "客服服务登录成功", LogHelper.LogType.Info);
        }

        public void UserLoggedOut_Func(object sender, EventArgs e)
        {
            Tip("已退出客服服务");
        }

        public void UserLoginFailed_Func(object sender, CYSAVEX.MelvoTor.Model.ErrorEventArgs e)
        {
            Tip("客服服务登录失败：" + e.Message);
        }

        public void ServiceRequestCreateSucc_Func(object sender, EventArgs e)
        {
            Tip("人工服务请求已提交");
        }

        public void ServiceRequestNoSeats_Func(object sender, EventArgs e)
        {
            RunOnUI(() => ShowState(ConnectState.Ready, "暂无在线客服，请稍后再试"));
        }

        public void ServiceRequestCreateFail_Func(object sender, EventArgs e)
        {
            RunOnUI(() => ShowState(ConnectState.Failed, "人工服务请求失败，请稍后再试"));
        }

        public void ServiceRequestQueuing_Func(object sender, EventArgs e)
        {
            RunOnUI(() => ShowState(ConnectState.Queuing, "正在排队，请稍候…"));
        }

        public void ServiceRequestCancelled_Func(object sender, EventArgs e)
        {
            RunOnUI(() => ShowState(ConnectState.Cancelled, "已取消排队"));
        }

        public void ServiceRequestTransfer_Func(object sender, EventArgs e)
        {
            RunOnUI(() => ShowState(ConnectState.Queuing, "正在为您转接其他客服，请稍候…"));
        }

        public void ServiceRequestConnected_Func(object sender, EventArgs e)
        {
            string agentId = Convert.ToString(sender);
            var agent = new CustAsyncFunc().GetAgentInfo_Func(agentId);
            RunOnUI(() =>
            {
                AgentId = agentId;
                agentName = agent != null && !string.IsNullOrWhiteSpace(agent.Name) ? agent.Name : "客服";
                ShowState(ConnectState.Connected, agentName + "为您服务");
            });
        }

        public void ServiceRequestRejected_Func(object sender, EventArgs e)
        {
            RunOnUI(() => ShowState(ConnectState.Ready, "客服暂时无法接待，请稍后再试"));
        }

        public void ServiceRequestEnd_Func(object sender, EventArgs e)
        {
            ServiceRequestDisconnected_Func(sender, e);
        }

        /// <summary>
        /// 服务结束；坐席发来了服务记录时请客户评价
        /// </summary>
        public void ServiceRequestDisconnected_Func(object sender, EventArgs e)
        {
            RunOnUI(() =>
            {
                bool wasConnected = state == ConnectState.Connected;
                ShowState(ConnectState.Disconnected, "本次服务已结束");
                if (wasConnected && CacheHelper.GetCache(Score_WinViewModel.RecordIdCacheKey) != null)
                    new Score_Win().ShowDialog();
            });
        }

        public void ChatMessageSendSucc_Func(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 坐席的消息，或机器人的回答（没有发送人）
        /// </summary>
        public void ChatMessageReceived_Func(object sender, MyChatMessageEventArgs e)
        {
            RunOnUI(() =>
            {
                if (sender == null)
                    AddRobotAnswer(e);
                else
                    AddAgentMsg(e.Message);
            });
        }

        public void PhoneSupportCreateFailed_Func(object sender, DataEventArgs e)
        {
            RunOnUI(() =>
            {
                phoneOn = false;
                ShowState(state, "语音协助失败，请稍后再试");
            });
        }

        public void PhoneSupportConnected_Func(object sender, EventArgs e)
        {
            RunOnUI(() =>
            {
                phoneOn = true;
                ShowState(state, "客服已接受语音协助，请留意来电");
            });
        }

        public void PhoneSupportRejected_Func(object sender, EventArgs e)
        {
            RunOnUI(() =>
            {
                phoneOn = false;
                ShowState(state, "客服拒绝了语音协助");
            });
        }

        public void PhoneSupportDisconnected_Func(object sender, EventArgs e)
        {
            RunOnUI(() =>
            {
                phoneOn = false;
                ShowState(state, "语音协助已结束");
            });
        }

        public void RDPSupportCreateFailed_Func(object sender, DataEventArgs e)
        {
            SetRdp(0, "远程协助创建失败，请稍后再试");
        }

        public void RDPSupportConnected_Func(object sender, EventArgs e)
        {
            SetRdp(2, "客服已接受远程协助");
        }

        public void RDPSupportRejected_Func(object sender, EventArgs e)
        {
            SetRdp(0, "客服拒绝了远程协助");
        }

        public void RDPSupportDisconnected_Func(object sender, EventArgs e)
        {
            SetRdp(0, "远程协助已结束");
        }

        private void SetRdp(int newState, string text)
        {
            RunOnUI(() =>
            {
                rdpState = newState;
                ShowState(state, text);
            });
        }

        /// <summary>
        /// 坐席申请语音协助：接受时用客户的手机号码应答
        /// </summary>
        public void PhoneSupportRequested_Func(object sender, EventArgs e)
        {
            RunOnUI(() => new VoiceResponse_Win(new AlertWinParam
            {
                Title = agentName,
                acceptFunc = () => RunOnUI(() => WithPhone(() =>
                {
                    CustomerSdkHelper_Mibenia.ResponsePhoneSupport(true);
                    phoneOn = true;
                    ShowState(state, "已接受语音协助，请留意来电");
                })),
                cancelFunc = () => CustomerSdkHelper_Mibenia.ResponsePhoneSupport(false)
            }, win => { }).Show());
        }

        /// <summary>
        /// 坐席申请远程协助
        /// </summary>
        public void RDPSupportRequested_Func(object sender, EventArgs e)
        {
            RunOnUI(() => new RdpResponse_Win(new AlertWinParam
            {
                Title = agentName,
                acceptFunc = () =>
                {
                    CustomerSdkHelper_Mibenia.ResponseRdpSupport(true);
                    SetRdp(2, "已接受远程协助");
                },
                cancelFunc = () => CustomerSdkHelper_Mibenia.ResponseRdpSupport(false)
            }, win => { }).Show());
        }
        #endregion
    }
}
