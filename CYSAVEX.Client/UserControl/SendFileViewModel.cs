/*
 * Handles the actions on file messages in a chat list: opening a downloaded file, showing it in
 * Explorer, downloading it to a temporary folder, and saving it to a folder the user picks. Both
 * download paths get the file's download URL from its OSS name and build a local path from a
 * reduced file name. They then start DownloadFile.Download and set the message's Status from its
 * completion callback. After either download attempt, the dialogue page's message list is
 * refreshed, whether the attempt succeeded or threw.
 */
using CYSAVEX.Client.Async;
using CYSAVEX.Client.Helper;
using CYSAVEX.Client.MyPage;
using CYSAVEX.Client.PromptWindow;
using CYSAVEX.Common;
using CYSAVEX.Common.Aliyun;
using CYSAVEX.Model;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using Microsoft.Expression.Interactivity.Core;

namespace CYSAVEX.Client.UserControl
{
    public class SendFileViewModel : NotificationObject
    {
        public SendFileViewModel()
        {
            OpenFileCommand = new ActionCommand(OpenFileFunc);
            OpenPathCommand = new ActionCommand(OpenPathFunc);
            DownLoadCommand = new ActionCommand(DownLoadFunc);
            SaveAsCommand = new ActionCommand(SaveAsFunc);
        }

        #region 公共属性
        public ICommand OpenFileCommand { get; private set; }

        public ICommand OpenPathCommand { get; private set; }

        public ICommand DownLoadCommand { get; private set; }

        public ICommand SaveAsCommand { get; private set; }
        #endregion

        #region 公共方法
        private void OpenFileFunc(object args)
        {
            try
            {
                string localPath = new Uri(args.ToString()).LocalPath;
                if (!File.Exists(localPath))
                {
                    MessageBox.Show("文件不存在", "提示信息", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }

                // Passing the path to Explorer opens the file with its associated program.
                System.Diagnostics.Process.Start("Explorer.exe", localPath);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "打开本地文件异常");
            }
        }

        private void OpenPathFunc(object args)
        {
            try
            {
                string localPath = new Uri(args.ToString()).LocalPath;
                // Only the containing folder has to exist; the file itself is not checked here.
                if (!Directory.Exists(Path.GetDirectoryName(localPath)))
                {
                    MessageBox.Show("文件夹不存在", "提示信息", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }

                // The "/select," switch opens the folder with the file highlighted.
                System.Diagnostics.Process.Start("Explorer.exe", "/select," + localPath);
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "打开本地文件夹异常");
            }
        }

        private void DownLoadFunc(object args)
        {
            MsgModel msgObj = (MsgModel)args;
            // A null model returns before the try, so in that case the list is not refreshed.
            if (msgObj == null) return;

            try
            {
                try
                {
                    // Downloaded files go into a "caldafen" subfolder of the user's temp
                    // directory.
                    string localRootPath = Path.GetTempPath();

                    //获取文件的网络地址
                    string fileHttpUrl = DialogueAsyncFunc.GetFileOssUrl_Func(msgObj.FileContent.OssFileName);
                    //构造文件的本地地址
                    msgObj.LocalFilePath = Path.Combine(localRootPath, "caldafen", GetLocalFileName(msgObj.FileContent.FileNmme)).CheckDownlandUrl();

                    // The callback sets Status only once percent reaches 1: an empty msg gives
                    // step1 and any text gives step2. Earlier progress reports change nothing.
                    DownloadFile.Download(msgObj.LocalFilePath, fileHttpUrl, (percent, speed, msg) =>
                    {
                        if (percent >= 1)
                        {
                            if (string.IsNullOrWhiteSpace(msg))
                                msgObj.Status = FileStatus.step1;
                            else
                                msgObj.Status = FileStatus.step2;
                        }
                    });
                }
                catch (Exception ex)
                {
                    // Any failure before or while starting the download, including an invalid file
                    // name, marks the message step2 and tells the user.
                    msgObj.Status = FileStatus.step2;
                    LogHelper.WriteParmLog(ex, "下载文件异常");
                    MessageBox.Show("下载文件异常", "提示信息", MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }
            finally
            {
                // Runs on every path after the null check, including failures.
                Dialogue_Page.RefreshMsgList();
            }
        }

        private void SaveAsFunc(object args)
        {
            MsgModel msgObj = (MsgModel)args;
            if (msgObj == null) return;

            try
            {
                try
                {
                    System.Windows.Forms.FolderBrowserDialog folder = new System.Windows.Forms.FolderBrowserDialog();
                    // Cancelling the dialog downloads nothing and leaves Status unchanged, but the
                    // list is still refreshed.
                    if (folder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        //获取文件的网络地址
                        string fileHttpUrl = DialogueAsyncFunc.GetFileOssUrl_Func(msgObj.FileContent.OssFileName);
                        //构造文件的本地地址
                        msgObj.LocalFilePath = Path.Combine(folder.SelectedPath.Trim(), GetLocalFileName(msgObj.FileContent.FileNmme)).CheckDownlandUrl();

                        DownloadFile.Download(msgObj.LocalFilePath, fileHttpUrl, (percent, speed, msg) =>
                        {
                            if (percent >= 1)
                            {
                                if (string.IsNullOrWhiteSpace(msg))
                                    msgObj.Status = FileStatus.step1;
                                else
                                    msgObj.Status = FileStatus.step2;
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    msgObj.Status = FileStatus.step2;
                    LogHelper.WriteParmLog(ex, "另存为文件异常");
                    MessageBox.Show("另存为文件异常", "提示信息", MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }
            finally
            {
                Dialogue_Page.RefreshMsgList();
            }
        }

        /// <summary>
        /// Keeps only the last path segment of the stored file name, so any directory parts are
        /// dropped from the local path. Example: "docs/q1.pdf" becomes "q1.pdf", while "..", "." or
        /// a name of only spaces and dots trims to nothing and throws ArgumentException, which the
        /// callers turn into step2.
        /// </summary>
        private static string GetLocalFileName(string fileName)
        {
            string name = Path.GetFileName(fileName);
            if (string.IsNullOrWhiteSpace(name) || name.Trim().Trim('.').Length == 0)
                throw new ArgumentException("文件名无效");
            return name;
        }

        /// <summary>
        /// Places a window one unit off the mouse cursor, flipping it to the opposite side on any
        /// axis where it would pass the primary screen's width or height.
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
        /// Sends WM_CLOSE to the first top-level window with the given title; if no window matches,
        /// nothing happens.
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
