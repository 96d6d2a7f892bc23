/*
 * Backs a prompt dialog whose title, message, button captions and button visibility are fixed in
 * the constructor. The window showing the dialog must be assigned to mainWin afterwards, because
 * each command checks it and does nothing while it is null. Confirm and cancel close that window
 * and then run their optional callback, while the close command only closes it. Each callback
 * therefore runs after the prompt has been closed.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Windows;


namespace CYSAVEX.Client.ViewModel.TipViewModel
{
    public class TipBaseViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        private string tipMsg;
        /// <summary>
        /// 提示信息
        /// </summary>
        public string TipMsg { get { return tipMsg; } set { tipMsg = value; this.RaisePropertyChanged("TipMsg"); } }

        private string confirmContent;

        public string ConfirmContent
        {
            get { return confirmContent; }
            set { confirmContent = value; this.RaisePropertyChanged("ConfirmContent"); }
        }

        /// <summary>
        /// Runs after the confirm button closes the window. It may be null, in which case confirm
        /// only closes.
        /// </summary>
        private Action callBack = null;

        private System.Windows.Visibility confirmVisi;

        public System.Windows.Visibility ConfirmVisi
        {
            get { return confirmVisi; }
            set { confirmVisi = value; this.RaisePropertyChanged("ConfirmVisi"); }
        }
        private string cancelContent;

        public string CancelContent
        {
            get { return cancelContent; }
            set { cancelContent = value; this.RaisePropertyChanged("CancelContent"); }
        }

        private System.Windows.Visibility cancelVisi;

        public System.Windows.Visibility CancelVisi
        {
            get { return cancelVisi; }
            set { cancelVisi = value; this.RaisePropertyChanged("CancelVisi"); }
        }


        /// <summary>
        /// Runs after the cancel button closes the window and may be null. The close button never
        /// runs it.
        /// </summary>
        private Action cancelBack = null;
        private System.Windows.Visibility closeButtonVisi;

        public System.Windows.Visibility CloseButtonVisi
        {
            get { return closeButtonVisi; }
            set { closeButtonVisi = value; this.RaisePropertyChanged("CloseButtonVisi"); }
        }
        private string title;

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                this.RaisePropertyChanged("Title"); 
            }
        }

        public RelayCommand ConfirmCommand { get; set; }
        public RelayCommand CancelCommand { get; set; }
        public RelayCommand CloseCommand { get; set; }

        /// <summary>
        /// Set by the code that shows the dialog. Until it is set, every command is a no-op and no
        /// callback runs.
        /// </summary>
        public Window mainWin = null;
        public TipBaseViewModel(string title, string tipMsg, string confirmContent, bool isShowConfirmBtn, string cancelContent, bool isShowCancelBtn, bool isShowCloseButton, Action callback = null, Action cancelback = null)
        {
            Title = title;
            TipMsg = tipMsg;
            callBack = callback;
            cancelBack = cancelback;
            ConfirmContent = confirmContent;
            CancelContent = cancelContent;
            // A hidden close button keeps its layout space, whereas hidden cancel and confirm
            // buttons are collapsed and take up none.
            if (isShowCloseButton)
            {
                CloseButtonVisi = Visibility.Visible;
            }
            else { CloseButtonVisi = Visibility.Hidden; }
            if (isShowCancelBtn)
            {
                CancelVisi = Visibility.Visible;
            }
            else { CancelVisi = Visibility.Collapsed; }
            if (isShowConfirmBtn)
            {
                ConfirmVisi = Visibility.Visible;
            }
            else { ConfirmVisi = Visibility.Collapsed; }
            this.RegisterCommand();
        }

        private void RegisterCommand()
        {
            CloseCommand = new RelayCommand(() =>
            {
                if (mainWin != null)
                { mainWin.Close(); }
            });
            CancelCommand = new RelayCommand(() =>
            {
                if (this.mainWin != null)
                {
                    this.mainWin.Close();
                    // Runs only when a window is set, and only after that window has been closed.
                    cancelBack?.Invoke();

                }
            });
            ConfirmCommand = new RelayCommand(() =>
            {
                if (this.mainWin != null)
                {

                    this.mainWin.Close();
                    callBack?.Invoke();

                }
            });
        }

    }
}
