using System;

namespace CYSAVEX.Common.Api
{
    /// <summary>
    /// 所有请求参数的基类
    /// </summary>
    [Serializable]
    public class SignParam
    {
    }

    /// <summary>
    /// 单值请求参数
    /// </summary>
    [Serializable]
    public class RequestParam : SignParam
    {
        public RequestParam()
        {
        }

        public RequestParam(string param)
        {
            Param = param;
        }

        /// <summary>
        /// 参数值（用户Id、企业Id、编号等）
        /// </summary>
        public string Param { get; set; }
    }
}
