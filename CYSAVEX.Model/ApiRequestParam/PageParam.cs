using CYSAVEX.Common.Api;

namespace CYSAVEX.Model.ApiRequestParam
{
    /// <summary>
    /// 分页请求参数
    /// </summary>
    public class PageParam<T> : SignParam
    {
        /// <summary>
        /// 每页大小
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// 当前页数
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// 查询参数模型
        /// </summary>
        public T  QueryFilter { get; set; }

    }
}
