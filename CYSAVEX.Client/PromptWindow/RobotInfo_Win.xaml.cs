/*
 * Keeps at most one robot info window. CreateWindow returns the existing instance or builds one
 * through the private constructor. The Closed handler clears the static reference, so the next
 * call builds a fresh window, since a closed WPF window cannot be shown again.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CYSAVEX.Client.PromptWindow
{
    /// <summary>
    /// RobotInfo_Win.xaml 的交互逻辑
    /// </summary>
    public partial class RobotInfo_Win : BaseWindow
    {
        private static RobotInfo_Win _win = null;

        public static RobotInfo_Win CreateWindow()
        {
            if (null == _win)
                _win = new RobotInfo_Win();
            return _win;
        }

        private RobotInfo_Win()
        {
            InitializeComponent();
            this.Closed += new EventHandler(Window_Closed);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
       
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            _win = null;
        }

        private void close_btn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

    }
}
