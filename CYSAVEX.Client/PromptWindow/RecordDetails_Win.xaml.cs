/*
 * Shows one service record: its ID goes to RecordDetailsViewModel, the binding source. The window
 * also subscribes under the "record" key through MessageManager, so Refresh messages reach
 * RefreshUI.
 */
namespace CYSAVEX.Client.PromptWindow
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using CYSAVEX.Client.ViewModel;
    using CYSAVEX.Common;
    using CYSAVEX.Common.Messager;

    /// <summary>
    /// RecordDetails_Win.xaml 的交互逻辑
    /// </summary>
    public partial class RecordDetails_Win : BaseWindow
    {
        RecordDetailsViewModel model = null;
        public RecordDetails_Win(string serviceRecordID)
        {
            InitializeComponent();
            model = new RecordDetailsViewModel(this, serviceRecordID);
            this.DataContext = model;

            MessageManager.InitMessage(this, "record", HandleRecordMessage);
        }

        private void RecordDetails_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMoveWindow();
        }

        void HandleRecordMessage(object obj)
        {
            // A direct cast: a payload that is not a MessageEntity<MessageType> throws here, and
            // message types other than Refresh are ignored.
            var obje = (MessageEntity<MessageType>)obj;

            switch (obje.MessageType)
            {
                case MessageType.Refresh:
                    RefreshUI();
                    break;
            }
        }

        public void RefreshUI()
        {
        }
    }
}
