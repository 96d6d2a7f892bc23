using System;
using System.Drawing;
using System.Windows.Controls;
using CYSAVEX.MelvoTor.Model;

namespace CYSAVEX.Client.MyPage
{
    /// <summary>
    /// 会话页
    /// </summary>
    public partial class Dialogue_Page : Page
    {
        private readonly Main_Window mainWindow;

        public Dialogue_Page(Main_Window mainWindow)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;
        }

        public static void RefreshMsgList() { }
        public void SetCutDataObject(Bitmap bitmap) { }
        public void ResetCodeDn(string codeDn) { }
        public void CloseMsgConnection() { }
        public void ClearResource(bool flag) { }

        public bool CheckAllowInto() { return true; }
        public void NotAllowIntoEvent() { }
        public void UserLoggedIn_Func(object sender, EventArgs e) { }
        public void UserLoggedOut_Func(object sender, EventArgs e) { }
        public void UserLoginFailed_Func(object sender, ErrorEventArgs e) { }
        public void ServiceRequestCreateSucc_Func(object sender, EventArgs e) { }
        public void ServiceRequestNoSeats_Func(object sender, EventArgs e) { }
        public void ServiceRequestCreateFail_Func(object sender, EventArgs e) { }
        public void ServiceRequestQueuing_Func(object sender, EventArgs e) { }
        public void ServiceRequestCancelled_Func(object sender, EventArgs e) { }
        public void ServiceRequestTransfer_Func(object sender, EventArgs e) { }
        public void ServiceRequestConnected_Func(object sender, EventArgs e) { }
        public void ServiceRequestRejected_Func(object sender, EventArgs e) { }
        public void ServiceRequestEnd_Func(object sender, EventArgs e) { }
        public void ServiceRequestDisconnected_Func(object sender, EventArgs e) { }
        public void ChatMessageSendSucc_Func(object sender, EventArgs e) { }
        public void ChatMessageReceived_Func(object sender, MyChatMessageEventArgs e) { }
        public void PhoneSupportCreateFailed_Func(object sender, DataEventArgs e) { }
        public void PhoneSupportConnected_Func(object sender, EventArgs e) { }
        public void PhoneSupportRejected_Func(object sender, EventArgs e) { }
        public void PhoneSupportDisconnected_Func(object sender, EventArgs e) { }
        public void RDPSupportCreateFailed_Func(object sender, DataEventArgs e) { }
        public void RDPSupportConnected_Func(object sender, EventArgs e) { }
        public void RDPSupportRejected_Func(object sender, EventArgs e) { }
        public void RDPSupportDisconnected_Func(object sender, EventArgs e) { }
        public void PhoneSupportRequested_Func(object sender, EventArgs e) { }
        public void RDPSupportRequested_Func(object sender, EventArgs e) { }
    }
}
