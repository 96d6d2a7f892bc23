/*
 * Backs the message-detail view of a conversation. Each bound command forwards its parameter to
 * one private handler: opening or revealing local files, downloading a message's attachment to the
 * temp folder or to a chosen folder, previewing a linked image, or popping up info windows for a
 * seat or user avatar. The download handlers get a remote URL from the attachment's OSS file name,
 * build a local path with CombineFileName, store it on the message, and set the message's Status
 * when the progress callback reports completion. Avatar popups are placed beside the cursor by
 * AlertWindow and closed on mouse-leave by CloseWindow, which finds them by window title. Each
 * handler catches its own exceptions and writes them to the error log.
 */
using CYSAVEX.Model;
using CYSAVEX.Common;
using CYSAVEX.Client.Async;
using CYSAVEX.Client.MyPage;
using CYSAVEX.Client.Helper;
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using System.IO;
using CYSAVEX.Client.PromptWindow;
using CYSAVEX.Common.Aliyun;
using System.Windows;

namespace CYSAVEX.Client.UserControl
{
    /// <summary>
    /// 消息对话数据源视图模型
    /// </summary>
    public class RecordDetailViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        #region 命令集 (打开文件、跳转到路径、下载文件、另存为、点击小图片、点击用户头像、点击坐席头像)

        public RelayCommand<object> OpenFileCommand { get; private set; }
        public RelayCommand<object> OpenPathCommand { get; private set; }
        public RelayCommand<object> DownLoadCommand { get; private set; }
        public RelayCommand<object> SaveAsCommand { get; private set; }
        public RelayCommand<object> RTBMouseDoubleCommand { get; private set; }
        public RelayCommand<object> ClickSeatHeaderCommand { get; private set; }
        public RelayCommand<object> ClickUserHeaderCommand { get; private set; }
        public RelayCommand<object> MouseLeaveUserHeaderCommand { get; private set; }
        public RelayCommand MouseLeaveSeatHeaderCommand { get; set; }
        #endregion

        /// <summary>
        /// Every command only wraps a private handler and supplies no CanExecute, so all of them
        /// are always enabled.
        /// </summary>
        public RecordDetailViewModel()
        {
            RTBMouseDoubleCommand = new RelayCommand<object>((arg) => { RTBMouseDoubleFunc(arg); });
            ClickUserHeaderCommand = new RelayCommand<object>((arg) => { ClickUserHeader(arg); });
            MouseLeaveUserHeaderCommand = new RelayCommand<object>((arg) => { MouseLeaveUserHeader(arg); });
            ClickSeatHeaderCommand = new RelayCommand<object>((arg) => { ClickSeatHeader(arg); });
            MouseLeaveSeatHeaderCommand = new RelayCommand(() => { MouseLeaveSeatHeader(); });
            OpenFileCommand = new RelayCommand<object>((arg) => { OpenFileFunc(arg); });
            OpenPathCommand = new RelayCommand<object>((arg) => { OpenPathFunc(arg); });
            DownLoadCommand = new RelayCommand<object>((arg) => { DownLoadFunc(arg); });
            SaveAsCommand = new RelayCommand<object>((arg) => { SaveAsFunc(arg); });
        }

        #region 打开本地文件Func

        /// <summary>
        /// 打开本地文件命令
        /// </summary>
        /// <param name="args">本地文件路径</param>
        private void OpenFileFunc(object args)
        {
            try
            {
                var path = new Uri(args.ToString()).LocalPath;
                if (!File.Exists(path))
                {
                    MessageBox.Show("文件不存在", "提示信息", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                // Quoting keeps a path with spaces as a single argument; Explorer then opens the
                // file with its associated program.
                System.Diagnostics.Process.Start("Explorer.exe", "\"" + path + "\"");
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog<Exception>(ex, "打开本地文件异常", LogHelper.LogType.ErrorLog);
            }
        }

        #endregion

        #region 打开本地文件夹Func

        /// <summary>
        /// Shows a file in Explorer with the file selected; it takes the same path or file URI form
        /// as OpenFileFunc.
        /// </summary>
        private void OpenPathFunc(object args)
        {
            try
            {
                var path = new Uri(args.ToString()).LocalPath;
                // Only the containing folder is checked, so the file itself need not exist to pass
                // this check.
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    MessageBox.Show("文件夹不存在", "提示信息", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                // The /select switch makes Explorer open the parent folder with the quoted file
                // highlighted.
                System.Diagnostics.Process.Start("Explorer.exe", "/select,\"" + path + "\"");
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog<Exception>(ex, "打开本地文件夹异常", LogHelper.LogType.ErrorLog);
            }
        }
        #endregion

        #region 下载文件Func

        /// <summary>
        /// 下载文件命令
        /// </summary>
        /// <param name="args">消息对象</param>
        private void DownLoadFunc(object args)
        {
            // The parameter is the message model itself; a null parameter returns without doing
            // anything.
            var msgObj = (ServiceRecordDetailModel)args;
            if (msgObj == null) return;
            try
            {
                // This command always downloads into a graspgisc subfolder of the user's temp
                // directory; SaveAsFunc is the one that lets the user pick the folder.
                string directory = Path.GetTempPath();
                string urlStr = DialogueAsyncFunc.GetFileOssUrl_Func(msgObj.FileContent.OssFileName);
                // CombineFileName throws ArgumentException for a blank or dot-only name, which
                // lands in the catch below with Status step2 and a message box. The path returned
                // by FileTools.CheckDownlandUrl is stored on the message and is also the download
                // target.
                msgObj.LocalFilePath = FileTools.CheckDownlandUrl(CombineFileName(Path.Combine(directory, "graspgisc"), msgObj.FileContent.FileNmme));
                DownloadFile.Download(msgObj.LocalFilePath, urlStr, (percent, speed, msg) =>
                {
                    double num = Math.Round(percent, 2) * 100;
                    // Status changes only once percent reaches 1: step1 when the callback passes
                    // no message, step2 when it passes one, which is the same value the catch
                    // block sets on an exception.
                    if (percent >= 1)
                    {
                        if (string.IsNullOrWhiteSpace(msg)) msgObj.Status = FileStatus.step1;
                        else msgObj.Status = FileStatus.step2;
                    }
                });
            }
            catch (Exception ex)
            {
                msgObj.Status = FileStatus.step2;
                LogHelper.WriteParmLog<Exception>(ex, "下载文件异常", LogHelper.LogType.ErrorLog);
                MessageBox.Show("下载文件异常", "提示信息", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally { }
        }
        #endregion

        #region 另存为Func

        /// <summary>
        /// 另存为命令
        /// </summary>
        /// <param name="args">视图模型,消息对象</param>
        private void SaveAsFunc(object args)
        {
            // Follows the same flow as DownLoadFunc, except that the user picks the target folder
            // and the message list is refreshed afterwards.
            var msgObj = (ServiceRecordDetailModel)args;
            if (msgObj == null) return;
            try
            {
                // The using covers the whole if statement, so the dialog is disposed after the
                // download call returns; cancelling the dialog skips the download entirely.
                using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string urlStr = DialogueAsyncFunc.GetFileOssUrl_Func(msgObj.FileContent.OssFileName);
                    // Trim removes stray whitespace around the selected folder before the file
                    // name is joined to it.
                    msgObj.LocalFilePath = FileTools.CheckDownlandUrl(CombineFileName(dialog.SelectedPath.Trim(), msgObj.FileContent.FileNmme));
                    DownloadFile.Download(msgObj.LocalFilePath, urlStr, (percent, speed, msg) =>
                    {
                        double num = Math.Round(percent, 2) * 100;
                        if (percent >= 1)
                        {
                            if (string.IsNullOrWhiteSpace(msg)) msgObj.Status = FileStatus.step1;
                            else msgObj.Status = FileStatus.step2;
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                msgObj.Status = FileStatus.step2;
                LogHelper.WriteParmLog<Exception>(ex, "另存为文件异常", LogHelper.LogType.ErrorLog);
                MessageBox.Show("另存为文件异常", "提示信息", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally
            {
                // Runs after success, cancel and failure alike, so the list is refreshed even when
                // nothing was saved.
                Dialogue_Page.RefreshMsgList();
            }
        }
        #endregion

        #region 点击缩略图Func

        /// <summary>
        /// 点击缩略图命令
        /// </summary>
        /// <param name="args"></param>
        private void RTBMouseDoubleFunc(object args)
        {
            try
            {
                string url = args.ToString();
                if (!url.Contains("https://") && !url.Contains("http://")) return;
                // The bitmap is built from the remote Uri and shown in a modal preview window, so
                // this call blocks until the preview is closed.
                var previewPic = new PreviewPic_Win(new System.Windows.Media.Imaging.BitmapImage(new Uri(url)));
                previewPic.ShowDialog();
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog<Exception>(ex, "消息对话框中鼠标移出机器人头像异常", LogHelper.LogType.ErrorLog);
            }
        }

        #endregion

        #region 点击左侧坐席头像Func

        /// <summary>
        /// 点击左侧坐席头像命令
        /// </summary>
        /// <param name="args">左侧坐席排队号</param>
        private void ClickSeatHeader(object args)
        {
            try
            {
                // The argument is the seat identifier; a null or blank value opens nothing.
                if (args == null || string.IsNullOrWhiteSpace(args.ToString())) return;
                // The identifier is set after the window is created and before AlertWindow shows
                // it.
                var win = SeatInfo_Win.CreateWindow();
                win.agentid = args.ToString();
                AlertWindow(win);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog<Exception>(ex, "消息对话框中点击坐席头像异常", LogHelper.LogType.ErrorLog);
            }
        }

        /// <summary>
        /// Closes the seat info popup by looking it up by title; nothing happens if no window with
        /// that title exists.
        /// </summary>
        private void MouseLeaveSeatHeader()
        {
            try
            {
                CloseWindow("SeatInfo_Win");
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog<Exception>(ex, "消息对话框中鼠标移出坐席头像异常", LogHelper.LogType.ErrorLog);
            }
        }
        #endregion

        #region 点击右侧用户头像Func

        /// <summary>
        /// 点击右侧用户头像命令
        /// </summary>
        /// <param name="args">右侧用户ID</param>
        private void ClickUserHeader(object args)
        {
            try
            {
                // A null or blank customer ID opens nothing; otherwise the ID is set on the window
                // before it is shown.
                if (args == null || string.IsNullOrWhiteSpace(args.ToString())) return;
                var win = UserInfo_Win.CreateWindow();
                win.custid = args.ToString();
                AlertWindow(win);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog<Exception>(ex, "消息对话框中点击客户头像异常", LogHelper.LogType.ErrorLog);
            }
        }

        /// <summary>
        /// Closes the customer popup by its window title, the same way MouseLeaveSeatHeader closes
        /// the seat popup.
        /// </summary>
        private void MouseLeaveUserHeader(object args)
        {
            try
            {
                CloseWindow("UserInfo_Win");
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog<Exception>(ex, "消息对话框中鼠标移出客户头像异常", LogHelper.LogType.ErrorLog);
            }
        }
        #endregion

        #region==方法=========================================

        /// <summary>
        /// 将文件名(仅取名称部分)拼接到目录下
        /// </summary>
        private static string CombineFileName(string directory, string fileName)
        {
            // Path.GetFileName drops any directory part, so "..\x\report.pdf" yields "report.pdf"
            // and the result sits directly inside directory; a null name becomes empty.
            string name = Path.GetFileName(fileName ?? string.Empty);
            // An empty name, or one made only of spaces and dots such as "..", trims to length 0
            // and is rejected.
            if (string.IsNullOrWhiteSpace(name) || name.Trim().TrimEnd('.').Length == 0)
                throw new ArgumentException("文件名无效");
            return Path.Combine(directory, name);
        }

        #region 关闭消息窗口

        /// <summary>
        /// 关闭消息窗口
        /// </summary>
        /// <param name="lpWindowName">窗口名称</param>
        private void CloseWindow(string lpWindowName)
        {
            // A null class name matches windows of any class; only the title must match exactly,
            // and only the first window found is closed.
            IntPtr handle = FindWindow(null, lpWindowName);
            if (handle != IntPtr.Zero)
            {
                // WM_CLOSE asks the window to close as if the user had closed it; SendMessage
                // waits until the window has handled the message.
                SendMessage(handle, WM_CLOSE, 0, 0);
            }
        }

        #region WindowsAPI

        public const int WM_CLOSE = 0x0010;

        /// <summary>
        /// The ANSI SendMessageA entry point is bound; because every parameter is an integer or
        /// handle, the character set does not affect this call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// Binds the FindWindow entry point; passing null for lpClassName makes the search ignore
        /// the window class.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        #endregion

        #endregion

        #region 设置提示窗口Func

        /// <summary>
        /// 设置提示窗口Func
        /// </summary>
        /// <param name="window">窗体容器</param>
        private void AlertWindow(Window window)
        {
            // Uses the primary screen's size, so the edge checks below compare against
            // primary-screen bounds even on another monitor.
            var width = SystemParameters.PrimaryScreenWidth;
            var height = SystemParameters.PrimaryScreenHeight;
            Win32.POINT point = new Win32.POINT();
            Win32.GetCursorPos(out point);
            window.WindowStartupLocation = WindowStartupLocation.Manual;
            // The window goes 1 unit right of the cursor if it fits within the screen width;
            // otherwise its right edge goes 1 unit left of it. For example, cursor X 1700 and
            // Width 300 on a 1920-wide screen gives 2000, which is not below 1920, so Left = 1399.
            // The vertical rule below works the same way with Height.
            if ((point.X + window.Width) < width) window.Left = point.X + 1;
            else window.Left = (point.X - window.Width) - 1;
            if ((point.Y + window.Height) < height) window.Top = point.Y + 1;
            else window.Top = (point.Y - window.Height) - 1;
            // Topmost keeps the popup above other windows, and Show is non-modal, so the
            // mouse-leave command can close it while the view stays usable.
            window.Topmost = true;
            window.Show();
        }
        #endregion

        #endregion
    }
}
