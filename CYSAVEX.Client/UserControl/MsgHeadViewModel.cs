/*
 * Supplies the commands behind avatars and message bubbles in a chat view, each wrapping a private
 * handler that receives the binding's parameter. Clicking a customer or agent avatar opens a small
 * info window beside the mouse cursor, and leaving the customer avatar closes that window again by
 * finding its title through user32. Other handlers post a recommended message to the dialogue
 * page, open a modal window for a robot answer's extra content, or preview an image URL. Every
 * handler catches and logs its own exceptions, so a bad argument never reaches the view.
 */
using CYSAVEX.Client.PromptWindow;
using CYSAVEX.Common;
using CYSAVEX.Common.Messager;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using Microsoft.Expression.Interactivity.Core;

namespace CYSAVEX.Client.UserControl
{
    public class MsgHeadViewModel : NotificationObject
    {
        public MsgHeadViewModel()
        {
            // ActionCommand hands the binding's CommandParameter to each handler as its object
            // argument.
            RecommendMsgCommand = new ActionCommand(SendRecommendMsg);
            CustMouseLeftDownCommand = new ActionCommand(MouseLeftDownFunc_Cust);
            CustMouseLeaveCommand = new ActionCommand(MouseLeaveFunc_Cust);
            AgentMouseLeftDownCommand = new ActionCommand(MouseLeftDownFunc_Agent);
            AgentMouseLeaveCommand = new ActionCommand(MouseLeaveFunc_Agent);
            RobotMouseLeftDownCommand = new ActionCommand(RobotMouseLeftDownFunc);
            RobotMouseLeaveCommand = new ActionCommand(RobotMouseLeaveFunc);
            RobotMoreCommand = new ActionCommand(RobotMoreCommandFunc);
            RTBMouseDoubleCommand = new ActionCommand(RTBMouseDoubleFunc);
        }

        #region Properties
        /// <summary>
        /// This is the only command with a public setter, so its owner can replace it.
        /// </summary>
        public ICommand RecommendMsgCommand { get; set; }

        public ICommand CustMouseLeftDownCommand { get; private set; }

        public ICommand CustMouseLeaveCommand { get; private set; }

        public ICommand AgentMouseLeftDownCommand { get; private set; }

        public ICommand AgentMouseLeaveCommand { get; private set; }

        public ICommand RobotMouseLeftDownCommand { get; private set; }

        public ICommand RobotMouseLeaveCommand { get; private set; }

        public ICommand RobotMoreCommand { get; private set; }

        public ICommand RTBMouseDoubleCommand { get; private set; }
        #endregion

        #region Functions
        private void SendRecommendMsg(object arg)
        {
            // Posts the argument unchanged as a ClickRecommendMsg message addressed to
            // "Dialogue_Page".
            MessageManager.SendMessage(new MessageEntity<MessageType>
            {
                MessageType = MessageType.ClickRecommendMsg,
                Message = arg
            }, "Dialogue_Page");
        }
        private void MouseLeftDownFunc_Cust(object args)
        {
            try
            {
                // A null or blank customer id opens nothing.
                if (args == null || string.IsNullOrWhiteSpace(args.ToString())) return;

                UserInfo_Win uinf = UserInfo_Win.CreateWindow();
                uinf.custid = args.ToString();
                // The window is shown non-modally beside the cursor, so the mouse-leave handler
                // can close it again.
                AlertWindow(uinf);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "消息对话框中点击客户头像异常");
            }
        }

        private void MouseLeaveFunc_Cust(object args)
        {
            try
            {
                // Finds the window by the title text "UserInfo_Win"; when no window has that
                // title, the call does nothing.
                CloseWindow("UserInfo_Win");
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "消息对话框中鼠标移出客户头像异常");
            }
        }

        private void MouseLeftDownFunc_Agent(object args)
        {
            try
            {
                if (args == null || string.IsNullOrWhiteSpace(args.ToString())) return;

                SeatInfo_Win sinf = SeatInfo_Win.CreateWindow();
                sinf.agentid = args.ToString();
                AlertWindow(sinf);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "消息对话框中点击坐席头像异常");
            }

        }

        /// <summary>
        /// Left empty, so leaving an agent avatar does not close the SeatInfo_Win window.
        /// </summary>
        private void MouseLeaveFunc_Agent(object args)
        {
        }

        private void RobotMouseLeftDownFunc(object args)
        {
            try
            {
                // Unlike the customer and agent handlers, this one ignores its argument and opens
                // the window without any check.
                RobotInfo_Win rinf = RobotInfo_Win.CreateWindow();
                AlertWindow(rinf);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "消息对话框中点击机器人头像异常");
            }
        }

        private void RobotMouseLeaveFunc(object args)
        {
        }

        private void RobotMoreCommandFunc(object args)
        {
            try
            {
                if (args == null || string.IsNullOrWhiteSpace(args.ToString())) return;
                // ShowDialog blocks until the window closes, unlike the info windows shown through
                // AlertWindow.
                RobotMore_Win rm = RobotMore_Win.CreateWindow(args.ToString());
                rm.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "消息对话框中机器人回答查看更多异常");
            }

        }

        private void RTBMouseDoubleFunc(object args)
        {
            try
            {
                var img = args.ToString();
                if (!img.Contains("https://") && !img.Contains("http://")) return;
                // The BitmapImage is built straight from the URL, so the picture is fetched from
                // the network.
                PreviewPic_Win pic = new PreviewPic_Win(new System.Windows.Media.Imaging.BitmapImage(new Uri(img)));
                pic.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "消息对话框中鼠标移出机器人头像异常");
            }

        }

        /// <summary>
        /// Places a window one unit off the mouse cursor, flipping it to the other side of the
        /// cursor on any axis where it would run past the primary screen. Example: with screen
        /// width 1920, window width 300 and cursor X 1700, 1700 + 300 is not under 1920, so Left
        /// becomes 1700 - 300 - 1 = 1399.
        /// </summary>
        private void AlertWindow(Window window)
        {
            double sw = SystemParameters.PrimaryScreenWidth;
            double sh = SystemParameters.PrimaryScreenHeight;
            Win32.POINT pOINT = new Win32.POINT();
            Win32.GetCursorPos(out pOINT);
            window.WindowStartupLocation = WindowStartupLocation.Manual;
            if (pOINT.X + window.Width < sw)
                window.Left = pOINT.X + 1;
            else
                window.Left = pOINT.X - window.Width - 1;
            if (pOINT.Y + window.Height < sh)
                window.Top = pOINT.Y + 1;
            else
                window.Top = pOINT.Y - window.Height - 1;
            // Topmost keeps the info window above the chat window that opened it.
            window.Topmost = true;
            window.Show();
        }
        #endregion

        #region 窗口操作
        public const int WM_CLOSE = 0x0010;
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Sends WM_CLOSE synchronously to the first top-level window with this title; passing null
        /// as the class name lets a window of any class match.
        /// </summary>
        private void CloseWindow(string lpWindowName)
        {
            IntPtr ptr = FindWindow(null, lpWindowName);
            if (ptr != IntPtr.Zero)
            {
                SendMessage(ptr, WM_CLOSE, 0, 0);
            }
        }
        #endregion
    }
}
