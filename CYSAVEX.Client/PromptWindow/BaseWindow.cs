/*
 * Base for prompt windows: each is owned by the application's main window and gets a drag helper
 * that swallows DragMove failures.
 */
namespace CYSAVEX.Client.PromptWindow
{
    using System.Windows;

    public class BaseWindow : Window
    {
        public BaseWindow()
        {
            this.Owner = Application.Current.MainWindow;
        }
        protected virtual void DragMoveWindow()
        {
            try
            {
                this.DragMove();
            }
            catch { }
        }
    }
}
