/*
 * Backs a dialog where the user picks a CloseRemindSelected value and a do-not-remind flag.
 * SaveCommand writes both values to the settings ini through FileTools, sets DialogResult to true,
 * reports the choice through the constructor's callback and closes the window. CloseWinCommand
 * sets DialogResult to false and closes the window without saving or calling back. The commands
 * are created on first access, and each window action catches and discards any exception.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Windows;
using CYSAVEX.Model;
using CYSAVEX.Client.Helper;

namespace CYSAVEX.Client.ViewModel
{
    public class CloseTipViewModel : ViewModelBase
    {
        private CloseRemindSelected selected;
        public CloseRemindSelected Selected
        {
            get { return selected; }
            set { selected = value; RaisePropertyChanged("Selected"); }
        }
        private bool isNoRemind;
        public bool IsNoRemind
        {
            get { return isNoRemind; }
            set { isNoRemind = value; RaisePropertyChanged("IsNoRemind"); }
        }

        /// <summary>
        /// Only SaveData calls this, passing the final choice, so cancelling the dialog never
        /// reaches it.
        /// </summary>
        private Action<CloseRemindSelected, bool> CallBak;

        public CloseTipViewModel(Window winObj, CloseRemindSelected remindselected, Action<CloseRemindSelected, bool> callbak)
        {
            // The window is kept in EleObj, and each window action checks it for null before using
            // it.
            this.EleObj = winObj;
            this.Selected = remindselected;
            // The do-not-remind flag always starts unchecked, whatever was saved earlier.
            this.IsNoRemind = false;
            this.CallBak = callbak;
        }

        public Window EleObj = null;

        #region commond

        RelayCommand loadedCommand;
        public RelayCommand LoadedCommand
        {
            get
            {
                // Each command is built on first read and the same instance is returned on every
                // later read.
                if (loadedCommand == null)
                {
                    loadedCommand = new RelayCommand(Loaded);
                }
                return loadedCommand;
            }
        }
        RelayCommand dragMoveCommand;
        public RelayCommand DragMoveCommand
        {
            get
            {
                if (dragMoveCommand == null)
                {
                    dragMoveCommand = new RelayCommand(DragMove);
                }
                return dragMoveCommand;
            }
        }
        RelayCommand minWinCommand;
        public RelayCommand MinWinCommand
        {
            get
            {
                if (minWinCommand == null)
                {
                    minWinCommand = new RelayCommand(MinWin);
                }
                return minWinCommand;
            }
        }
        RelayCommand closeWinCommand;
        public RelayCommand CloseWinCommand
        {
            get
            {
                if (closeWinCommand == null)
                {
                    closeWinCommand = new RelayCommand(CancelFunc);
                }
                return closeWinCommand;
            }
        }
        RelayCommand saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    saveCommand = new RelayCommand(SaveData);
                }
                return saveCommand;
            }
        }

        /// <summary>
        /// Empty, so LoadedCommand does nothing unless a derived class overrides this method.
        /// </summary>
        protected virtual void Loaded()
        {

        }


        protected virtual void DragMove()
        {
            try
            {
                // WPF's Window.DragMove throws when the left mouse button is not down, and the
                // empty catch swallows that exception.
                if (EleObj != null) EleObj.DragMove();
            }
            catch
            {
            }

        }

        protected virtual void MinWin()
        {
            try
            {
                if (EleObj != null) EleObj.WindowState = System.Windows.WindowState.Minimized;
            }
            catch
            {
            }

        }

        protected virtual void CloseWin()
        {
            try
            {
                if (EleObj != null) EleObj.Close();
            }
            catch
            {
            }
        }
        protected virtual void HideWin()
        {
            try
            {
                if (EleObj != null) EleObj.Hide();
            }
            catch
            {
            }
        }

        protected virtual void CancelFunc()
        {
            try
            {
                // A DialogResult of false tells the caller of ShowDialog that the dialog was
                // cancelled.
                if (EleObj != null) EleObj.DialogResult = false;
                CloseWin();
            }
            catch
            {
            }
        }
        protected virtual void SaveData()
        {
            try
            {
                // The flag is stored as its bool text and the selection as the enum's integer
                // value, under the keys IsNoRemind and RemindSelected.
                FileTools.WriteSysSetIniString("IsNoRemind", this.IsNoRemind.ToString());
                FileTools.WriteSysSetIniString("RemindSelected", ((int)this.Selected).ToString());
                // The steps run in order: settings, DialogResult, callback, close. An exception at
                // any step is caught and the remaining steps are skipped.
                if (EleObj != null) EleObj.DialogResult = true;
                CallBak(this.Selected, this.IsNoRemind);
                CloseWin();
            }
            catch
            {
            }
        }

        #endregion
    }
}
