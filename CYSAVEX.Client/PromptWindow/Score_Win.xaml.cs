/*
 * Score dialog whose XAML binds to a Score_WinViewModel built with this window; the only
 * code-behind behaviour is dragging the window with the left button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CYSAVEX.Client.ViewModel;

namespace CYSAVEX.Client.PromptWindow
{
    /// <summary>
    /// Score_Win.xaml 的交互逻辑
    /// </summary>
    public partial class Score_Win : BaseWindow
    {
        Score_WinViewModel model = null;
        public Score_Win()
        {
            InitializeComponent();
            model = new Score_WinViewModel(this);
            this.DataContext = model;
        }

        private void ScoreWin_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMoveWindow();
        }
    }
}
