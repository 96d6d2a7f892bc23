namespace CYSAVEX.Common.Api
{
    /// <summary>
    /// 接口返回结果
    /// </summary>
    public class ApiResult<T>
    {
        /// <summary>
        /// 请求是否成功
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 返回信息（失败时与Message相同）
        /// </summary>
        public string RetMsg { get; set; }

        /// <summary>
        /// 返回数据
        /// </summary>
        public T Result { get; set; }
    }
}
