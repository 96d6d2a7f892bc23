/*
 * Saves settings for the running executable and turns its start-with-Windows entry on or off.
 * AddConfig merges key/value pairs into the exe's appSettings, saves the file and refreshes the
 * cached section so later reads see the new values. SetStartup writes or removes a per-user Run
 * value. The two checks reopen the same Run key and look for that name: the private one among
 * subkeys, the public one among values.
 */
using System;
using System.Collections.Generic;
using CYSAVEX.Common;
using System.Configuration;
using Microsoft.Win32;
using System.Diagnostics;

namespace CYSAVEX.Client.Helper
{
    /// <summary>
    /// Static helpers for the exe's appSettings and for the per-user Windows Run value named
    /// "CaldaFen", which controls start with Windows.
    /// </summary>
    public class CfgHelper
    {                      
        /// <summary>
        /// 添加配置
        /// </summary>
        /// <param name="dict"></param>
        public static void AddConfig(Dictionary<string, string> dict)
        {
            // Null or empty input returns before the configuration file is opened, so nothing is
            // saved or refreshed.
            if (dict == null || dict.Count == 0)
            {
                return;
            }
            // 打开默认类型应用程序的应用程序配置文件。
            // 获取配置
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            // 加入节点(如果存在则更新)
            foreach (var item in dict)
            {
                string key = item.Key;
                string value = item.Value;
                // Entries with a null or empty key are skipped. A key that is already present has
                // its value replaced instead of being added again.
                if (String.IsNullOrEmpty(key)) continue;
                if (config.AppSettings.Settings[key] != null)
                {
                    config.AppSettings.Settings[key].Value = value;
                }
                else
                {
                    config.AppSettings.Settings.Add(key, value);
                }
            }

            // 永久保存更改。
            try
            {
                // Any failure while writing the file is rethrown as a new Exception that carries
                // only a fixed message, and the refresh below then does not run.
                config.Save();
            }
            catch (Exception)
            {
                throw new Exception("更新配置信息异常");
            }

            // 更新并重新加载appSetting配置组
            ConfigurationManager.RefreshSection("appSettings"); 
        }

        /// <summary>
        /// 当开关打开，就设为自动启动; 否则去掉自动启动
        /// </summary>
        /// <param name="flag"></param>
        public static void SetStartup(bool flag)
        {
            String executionPath = Process.GetCurrentProcess().MainModule.FileName;
            String uniqueName = "CaldaFen";
            RegistryKey runKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
            if (flag)
            {
                // If the Run key cannot be opened when turning startup on, it is created so the
                // value can be written. When turning startup off, a missing key means there is
                // nothing to remove.
                if (runKey == null)
                {
                    runKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
                }
                // The value holds the executable path in double quotes followed by a -s argument,
                // so a path that contains spaces is read as one command.
                runKey.SetValue(uniqueName, "\"" + executionPath + "\" -s", RegistryValueKind.String);
            }
            else
            {
                if (runKey != null)
                {
                    // Passing false makes removing an absent value a no-op instead of an error.
                    runKey.DeleteValue(uniqueName, false);
                }
            }
            if (runKey != null)
            {
                runKey.Close();
            }
        }

        /// <summary>
        /// Opens the Run key and returns true only if one of its subkeys has the name, compared
        /// case-insensitively. Once the key has been opened, it is closed on every return path.
        /// </summary>
        private static bool IsRegeditItemExist()
        {
            String uniqueName = "CaldaFen";
            RegistryKey runKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
            if (runKey == null)
            {
                return false;
            }
            else
            {
                string[] items = runKey.GetSubKeyNames();
                foreach (string item in items)
                {
                    if (item.ToLower() == uniqueName.ToLower())
                    {
                        runKey.Close();
                        return true;
                    }
                }
                runKey.Close();
                return false;
            }
        }

        /// <summary>
        /// 判断指定的 自动启动 的注册表键名是否存在
        /// </summary>
        /// <returns></returns>
        public static bool IsRegeditKeyExit()
        {
            string uniqueName = "CaldaFen";
            RegistryKey runKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
            if (runKey == null)
            {
                return false;
            }
            else
            {
                // Value names are compared case-insensitively, so a value written as "caldafen"
                // also counts. The key is closed before either return.
                string[] items = runKey.GetValueNames();
                foreach (string item in items)
                {
                    if (item.ToLower() == uniqueName.ToLower())
                    {
                        runKey.Close();
                        return true;
                    }
                }
                runKey.Close();
                return false;
            }
        }

    }
}
