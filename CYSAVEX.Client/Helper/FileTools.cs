/*
 * File-system helpers that resolve paths against the application folder. They create a subfolder,
 * read and write keys in the SysSet section of SysSet.ini next to the executable, and choose a
 * free download file name.
 */
using System;
using System.IO;
using System.Windows;
using CYSAVEX.Common;
using System.Diagnostics;


namespace CYSAVEX.Client.Helper
{
    public class FileTools
    {
        /// <summary>
        /// 在指定目录下创建想要的目录
        /// </summary>
        /// <param name="DirectoryName"></param>
        public static void CreateDirectory(string DirectoryName)
        {
            //默认工作目录中创建
            string desp = AppDomain.CurrentDomain.BaseDirectory;
            // The folder is built under the application base directory, not the current working
            // directory.
            string path = desp + "\\" + DirectoryName;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

        }

        /// <summary>
        /// Ini格式文件的读
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static string ReadSysSetIniString(string key,string defValue="")
        {
            string value = string.Empty;
            string fileDir = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            value = INI.ReadString("SysSet", key, "", fileDir + "\\SysSet.ini");
            // A missing, empty or whitespace-only value falls back to defValue, so whitespace
            // written by WriteSysSetIniString is read back as the default.
            if (String.IsNullOrWhiteSpace(value)) value = defValue;
            return value;
        } 


        /// <summary>
        /// Ini格式文件的写
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void WriteSysSetIniString(string key, string value)
        {
            string fileDir = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            INI.WritePrivateProfileString("SysSet", key, value, fileDir + "\\SysSet.ini");
        }
        /// <summary>
        /// 验证下载路径是否存在相同名称的文件，
        /// </summary>
        /// <param name="path"></param>
        public static string CheckDownlandUrl(string path)
        {
            //分解出文件名
            string filename = System.IO.Path.GetFileNameWithoutExtension(path);
            string extension = System.IO.Path.GetExtension(path);
            string dirpath = System.IO.Path.GetDirectoryName(path);
            // The target folder is created first so the caller can write to the returned path.
            if (!System.IO.Directory.Exists(dirpath))
                System.IO.Directory.CreateDirectory(dirpath);
            //判断已经有该文件
            if (File.Exists(path))
            {
                // Counting starts at 1 and stops at the first free name. If report.pdf and
                // report(1).pdf both exist, report(2).pdf is returned. A path that is already free
                // is returned unchanged.
                int count = 0;
                do
                {
                    count++;
                    path = System.IO.Path.Combine(dirpath, string.Format("{0}({1}){2}", filename, count, extension));
                } while (File.Exists(path));
            }
            return path;
        }
    }
}
