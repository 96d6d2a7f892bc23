using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CYSAVEX.Common
{
    /// <summary>
    /// Ini文件读写（[节] 下的 键=值）
    /// </summary>
    public static class INI
    {
        private static readonly object lockObj = new object();

        public static string ReadString(string section, string key, string defValue, string filePath)
        {
            lock (lockObj)
            {
                var lines = ReadLines(filePath);
                int index = FindKey(lines, section, key);
                return index < 0 ? defValue : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
            }
        }

        public static bool WritePrivateProfileString(string section, string key, string value, string filePath)
        {
            try
            {
                lock (lockObj)
                {
                    var lines = ReadLines(filePath);
                    int index = FindKey(lines, section, key);
                    if (index >= 0)
                        lines[index] = key + "=" + value;
                    else
                    {
                        int start = lines.FindIndex(l => l.Trim() == "[" + section + "]");
                        if (start < 0)
                        {
                            lines.Add("[" + section + "]");
                            start = lines.Count - 1;
                        }
                        lines.Insert(start + 1, key + "=" + value);
                    }
                    File.WriteAllLines(LocalPath(filePath), lines, Encoding.UTF8);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 键所在的行，找不到为-1
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                    inSection = line == "[" + section + "]";
                else if (inSection && line.Contains("=") && line.Substring(0, line.IndexOf('=')).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        private static List<string> ReadLines(string filePath)
        {
            string path = LocalPath(filePath);
            return File.Exists(path) ? File.ReadAllLines(path, Encoding.UTF8).ToList() : new List<string>();
        }

        /// <summary>
        /// 调用方以Windows分隔符拼接路径，在其他系统上换成本地分隔符
        /// </summary>
        private static string LocalPath(string filePath)
        {
            return filePath.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
