using System;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace CYSAVEX.Common.Aliyun
{
    /// <summary>
    /// 文件下载
    /// </summary>
    public static class DownloadFile
    {
        /// <summary>
        /// 下载到本地路径，下载中报告进度(0~1)与速度(字节/秒)；结束时进度为1，
        /// 消息为空表示成功，否则为失败原因（不抛出异常，失败时不留下残缺文件）
        /// </summary>
        public static void Download(string localPath, string url, Action<double, double, string> progress)
        {
            var watch = Stopwatch.StartNew();
            string error = string.Empty;
            long done = 0;
            try
            {
                var request = WebRequest.Create(url);
                request.Timeout = 30000;
                using (var response = request.GetResponse())
                using (var input = response.GetResponseStream())
                using (var output = File.Create(localPath))
                {
                    long total = response.ContentLength;
                    var buffer = new byte[81920];
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        done += read;
                        if (total > 0 && done < total)
                            progress(done / (double)total, done / Math.Max(watch.Elapsed.TotalSeconds, 0.001), null);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteParmLog(ex, "下载文件失败：" + url);
                error = ex.Message;
                try { File.Delete(localPath); }
                catch { }
            }
            progress(1, done / Math.Max(watch.Elapsed.TotalSeconds, 0.001), error);
        }
    }
}
