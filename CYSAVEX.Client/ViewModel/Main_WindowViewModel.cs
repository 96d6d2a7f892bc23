/*
 * Turns a window close into either hiding the window or a real exit. The close choice and the
 * don't-ask flag are read from the settings file at construction. ClosingCommand asks through
 * Close_Window unless asking is turned off, and the dialog's callback updates both values in
 * memory. A non-exit close hides the window and remembers its state so RecoveryCommand can restore
 * it. ExitCommand marks a real exit and closes the window, and the closing path then broadcasts a
 * CloseClient message.
 */
using CYSAVEX.Client.Helper;
using CYSAVEX.Common.Messager;
using CYSAVEX.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace CYSAVEX.Client.ViewModel
{
    public class Main_WindowViewModel:ViewModelBase
    {
        private string headerTitle;
        private Visibility iconVisi;
        private ImageSource iconValue;
        private RelayCommand<CancelEventArgs> closingCommand;
        private RelayCommand<RoutedEventArgs> recoveryCommand;
        private RelayCommand<RoutedEventArgs> exitCommand;

        /// <summary>
        /// The window being controlled, supplied by the constructor. Only CloseWin and HideWin
        /// check it for null.
        /// </summary>
        public System.Windows.Window mainWin = null;
        /// <summary>
        /// Set to true only by ExitCommand or a saved Exit choice; a close with this false hides the
        /// window instead.
        /// </summary>
        private bool IsReallyExit = false;  //判断是否真要关闭
        /// <summary>
        /// The state to restore when the hidden window is brought back; it starts as Normal.
        /// </summary>
        private WindowState lastWindowState = WindowState.Normal;
        /// <summary>
        /// When true, closing skips the dialog and acts on RemindSelected alone.
        /// </summary>
        private bool IsNoRemind = false;
        /// <summary>
        /// The last close choice. Only Exit makes a close a real exit; any other value hides the
        /// window.
        /// </summary>
        private CloseRemindSelected RemindSelected = CloseRemindSelected.Tray;

        //构造器
        public Main_WindowViewModel(System.Windows.Window win)
        {
            mainWin=win;
            IconVisi = Visibility.Collapsed;
            InitializerBaseInfo();
            RegisterCommand();
        }

        #region 方法
        private void InitializerBaseInfo()
        {
            HeaderTitle = StaticData.LoginUser.Name;
            // The settings default to "false" and "0". Convert.ToBoolean throws on any text other
            // than true or false, ignoring case.
            IsNoRemind = Convert.ToBoolean(FileTools.ReadSysSetIniString("IsNoRemind", "false"));
            RemindSelected = (CloseRemindSelected)Convert.ToInt32(FileTools.ReadSysSetIniString("RemindSelected", "0"));
            // Hands this view model to FlashingTool after the settings have been read.
            FlashingTool.InitFlashing(this);
        }

        private void RegisterCommand()
        {
            
        }
        #endregion

        #region 属性
        public Visibility IconVisi
        {
            get
            {
                return iconVisi;
            }

            set
            {
                iconVisi = value;
                RaisePropertyChanged("IconVisi");
            }
        }

        public string HeaderTitle
        {
            get
            {
                return headerTitle;
            }
            set
            {
                headerTitle = value;
                RaisePropertyChanged("HeaderTitle");
            }
        }

        public ImageSource IconValue
        {
            get
            {
                return iconValue;
            }
            set
            {
                iconValue = value;
                RaisePropertyChanged("IconValue");
            }
        }

        public RelayCommand<CancelEventArgs> ClosingCommand
        {
            get
            {
                if (closingCommand == null)
                {
                    closingCommand = new RelayCommand<CancelEventArgs>(e =>
                    {
                        // The dialog appears only when no exit has been requested and asking is
                        // still on. Its callback writes the chosen option and the don't-ask flag
                        // back here, and any dialog result other than true cancels the close.
                        if (!IsReallyExit && !IsNoRemind)
                        {
                            bool? LogOut = new Close_Window(RemindSelected, (selected, closeremind) =>
                            {
                                RemindSelected = selected;
                                IsNoRemind = closeremind;
                            }).ShowDialog();

                            if (!LogOut.GetValueOrDefault())
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                        // An Exit choice turns this close into a real exit.
                        if (RemindSelected == CloseRemindSelected.Exit) IsReallyExit = true;
                        if (!IsReallyExit)
                        {
                            // Capture the state before hiding so RecoveryCommand can put it back;
                            // a minimized window keeps the state it had before.
                            if (mainWin.WindowState != WindowState.Minimized) lastWindowState = mainWin.WindowState;
                            HideWin();
                            // Cancelling the close keeps the window object alive while it is
                            // hidden.
                            e.Cancel = true;
                        }
                        else
                        {
                            // Cleared so that a later close is again treated as a hide unless an
                            // exit is requested anew. The CancelEventArgs travel with the message
                            // under the Main_Window token.
                            IsReallyExit = false;
                            //发送消息做关闭通知
                            MessageManager.SendMessage(new MessageEntity<MessageType>() { MessageType = MessageType.CloseClient, Message = e }, "Main_Window");
                        }
                    });
                }
                return closingCommand;
            }
        }

        public RelayCommand<RoutedEventArgs> RecoveryCommand
        {
            get
            {
                if (recoveryCommand == null)
                {
                    recoveryCommand = new RelayCommand<RoutedEventArgs>(e =>
                    {
                        // Shows a hidden window, puts a minimized one back in the state captured
                        // before hiding, then brings it to the front.
                        if (!mainWin.IsVisible)
                        {
                            mainWin.Show();
                        }
                        if (mainWin.WindowState == WindowState.Minimized)
                        {
                            mainWin.WindowState = lastWindowState;
                        }
                        mainWin.Activate();
                    });
                }
                return recoveryCommand;
            }
        }

        public RelayCommand<RoutedEventArgs> ExitCommand
        {
            get
            {
                if (exitCommand == null)
                {
                    exitCommand = new RelayCommand<RoutedEventArgs>(e =>
                    {
                        // Set before closing so that ClosingCommand, when it handles the window's
                        // Closing event, skips the prompt and takes the exit path.
                        IsReallyExit = true;
                        CloseWin();
                    });
                }
                return exitCommand;
            }
        }
        #endregion 属性

        #region 行为
        /// <summary>
        /// Any exception from Close is caught and ignored, so callers see no error.
        /// </summary>
        protected virtual void CloseWin()
        {
            try
            {
                if (this.mainWin != null) this.mainWin.Close();
            }
            catch (Exception err)
            {
            }
        }

        /// <summary>
        /// Hide keeps the window and its state, so RecoveryCommand can Show it again.
        /// </summary>
        protected virtual void HideWin()
        {
            try
            {
                if (this.mainWin != null) this.mainWin.Hide();
            }
            catch (Exception err)
            {
            }
        }
        #endregion

    }
}
