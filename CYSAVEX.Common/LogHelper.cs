/*
 * Appends one entry per call to the file named for today's date, under a process-wide lock;
 * strings and exceptions are logged as their text, and any other value is serialized to JSON by
 * CommonTools.
 */
using System;
using System.IO;

namespace CYSAVEX.Common
{
    /// <summary>
    /// 日志：每天一个文件，写在程序目录的Log文件夹下；写日志失败不影响调用方
    /// </summary>
    public static class LogHelper
    {
        public enum LogType
        {
            Access,
            ERROR,
            Error,
            Info,
            info,
            DebugInfo,
            DEBUGTOOL,
            Exception,
            ErrorLog
        }

        /// <summary>
        /// Held around both the directory creation and the append, so that concurrent calls within
        /// this process write whole entries one after another.
        /// </summary>
        private static readonly object lockObj = new object();

        public static void WriteParmLog<T>(T param, string title, LogType logType = LogType.Error)
        {
            try
            {
                string content = param is Exception || param is string ? Convert.ToString(param) : CommonTools.SerializeObjectJsonTo(param);
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                lock (lockObj)
                {
                    Directory.CreateDirectory(dir);
                    // An entry is a header line with the time, type and title, then the content,
                    // each followed by a newline. For example: 14:03:07.250 [Error] Save failed,
                    // then the content on the next line.
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                        string.Format("{0:HH:mm:ss.fff} [{1}] {2}{3}{4}{3}", DateTime.Now, logType, title, Environment.NewLine, content));
                }
            }
            catch
            {
            }
        }
    }
}
