/*
 * Builds a per-machine identifier: the MD5 of the machine name, a "|" and the comma-joined
 * physical addresses of all non-loopback interfaces, returned as 32 uppercase hex digits.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace CYSAVEX.Common.WinCom
{
    public static class GlobalUtility
    {
        /// <summary>
        /// 本机唯一码：机器名与网卡物理地址的MD5，同一台机器每次相同
        /// </summary>
        public static string GetUniqueCode()
        {
            // Sorting makes the result independent of the order in which the interfaces are
            // listed.
            string macs = string.Join(",", NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.GetPhysicalAddress().ToString())
                .OrderBy(m => m));
            using (var md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + macs));
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }
    }
}
