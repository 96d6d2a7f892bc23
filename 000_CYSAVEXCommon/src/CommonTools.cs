using System;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;

namespace CYSAVEX.Common
{
    /// <summary>
    /// JSON转换与SysSet.ini读取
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
    }
}
