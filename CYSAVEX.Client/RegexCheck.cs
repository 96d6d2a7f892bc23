using System.Text.RegularExpressions;

namespace CYSAVEX.Client
{
    /// <summary>
    /// 输入格式校验
    /// </summary>
    public static class RegexCheck
    {
        /// <summary>
        /// 手机号码（1开头11位）或带区号的固定电话（如0571-88888888）
        /// </summary>
        public static bool CheckTelNo(string telNo)
        {
            return telNo != null && Regex.IsMatch(telNo, @"^(1[3-9]\d{9}|0\d{2,3}-?\d{7,8})$");
        }

        /// <summary>
        /// 经纪人（服务商）编号：8位数字
        /// </summary>
        public static bool CheckAgentNum(string agentNum)
        {
            return agentNum != null && Regex.IsMatch(agentNum, @"^\d{8}$");
        }

        /// <summary>
        /// 登记人（加密狗）编号：6到12位数字
        /// </summary>
        public static bool CheckDogNum(string dogNum)
        {
            return dogNum != null && Regex.IsMatch(dogNum, @"^\d{6,12}$");
        }
    }
}
