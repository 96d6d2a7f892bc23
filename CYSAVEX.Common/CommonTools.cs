using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;

namespace CYSAVEX.Common
{
    /// <summary>
    /// JSON转换、SysSet.ini读取与输入框聚焦
    /// </summary>
    public static class CommonTools
    {
        public static string SerializeObjectJsonTo<T>(T obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T DeserializeJsonToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// 读取程序目录下SysSet.ini的[SysSet]节，空值取默认值
        /// </summary>
        public static string ReadSysSetIniString(string key, string defValue = "")
        {
            string fileDir = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            string value = INI.ReadString("SysSet", key, "", fileDir + "\\SysSet.ini");
            return string.IsNullOrWhiteSpace(value) ? defValue : value;
        }

        /// <summary>
        /// 让窗体中指定名称的输入框获得焦点并选中其内容
        /// </summary>
        public static void SetTextFocus(string name, FrameworkElement owner)
        {
            var textBox = owner == null ? null : owner.FindName(name) as TextBox;
            if (textBox == null)
                return;
            textBox.Focus();
            textBox.SelectAll();
        }
    }
}
