/*
 * Turns a kilobyte count given as text into a display string in KB, MB, G or T.
 */
using System;
using CYSAVEX.Common;
namespace CYSAVEX.Client.Helper
{
    public class FileSize
    {
        /// <summary>
        /// KB为数据单位
        /// </summary>
        /// <param name="sizestring"></param>
        /// <returns></returns>
        public static string Calculation(string sizestring,int floatnum=0)
        {
            string filesize = string.Empty;
            try
            {
                int size = int.Parse(sizestring);
                // The thresholds are strict, so "1024" stays "1024 KB". Math.Round rounds halves
                // to even: "2560" with floatnum 0 gives "2 MB", and with floatnum 1 gives "2.5
                // MB".
                if (size > 1048576 * 1024)
                {
                     filesize = Math.Round(size / 1073741824.0, floatnum) + " T";
                    return filesize;
                }
                if (size > 1048576)
                {
                     filesize = Math.Round(size / 1048576.0, floatnum) + " G";
                    return filesize;
                }
                if (size > 1024)
                {
                    
                     filesize = Math.Round(size / 1024.0,floatnum) + " MB";
                     return filesize;
                  
                }
                // Negative counts match no branch and return an empty string without logging.
                // Parse failures and a floatnum outside 0 to 15 are logged and also return empty.
                if (size>=0)
                {
                     filesize = size + " KB";
                     return filesize;
                }
               
            }
            catch (Exception ex)
            {
                //异常打印
                string log = ex.ToString();
                LogHelper.WriteParmLog<string>(log, "转换以KB为大小的内存大小", LogHelper.LogType.Error);

            }
            return filesize;

        }
    }
}
