/*
 * Single-instance agent info window: CreateWindow returns the live instance or a new one, and the
 * caller sets agentid. On load, the agent's name, company and hotline are fetched and shown.
 * Closing clears the instance for the next call.
 */
namespace CYSAVEX.Client.PromptWindow
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using CYSAVEX.Client.Async;
    using CYSAVEX.Model.ApiResponseParam;

    /// <summary>
    /// SeatInfo_Win.xaml 的交互逻辑
    /// </summary>
    public partial class SeatInfo_Win : BaseWindow
    {
        private static SeatInfo_Win _win = null;
        /// <summary>
        /// Must be set before the window loads; empty or whitespace skips the lookup and leaves the
        /// fields as the XAML defines them.
        /// </summary>
        public string agentid = string.Empty;

        public static SeatInfo_Win CreateWindow()
        {
            if (null == _win)
                _win = new SeatInfo_Win();
            return _win;
        }

        private SeatInfo_Win()
        {
            InitializeComponent();
            this.Closed += new EventHandler(Window_Closed);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.agentid))
                return;

            CustAsyncFunc asyncFunc = new CustAsyncFunc();
            // Called inline in Loaded and its result used directly; a null result leaves every
            // field unchanged.
            var agent = asyncFunc.GetAgentInfo_Func(this.agentid);
            if (agent != null)
            {
                this.agentname_txt.Text = agent.Name;
                this.companyname_lbl.Content = agent.SpName;
                this.hotline_lbl.Content = agent.Hotline;
            }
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
