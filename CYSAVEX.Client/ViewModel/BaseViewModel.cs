/*
 * Keeps the window passed in at construction so that derived view models can close it through
 * CloseWindow, which does nothing when the window is null.
 */
using GalaSoft.MvvmLight;
using CYSAVEX.Client.Helper;
using CYSAVEX.Model;
using System.Windows;

namespace CYSAVEX.Client.ViewModel
{
    public class BaseViewModel : ViewModelBase
    {
        protected Window mainWin = null;
        protected BaseViewModel(Window win)
        {
            mainWin = win;
        }

        protected virtual void CloseWindow()
        {
            if (mainWin != null)
            {
                mainWin.Close();
            }
        }
    }
}
