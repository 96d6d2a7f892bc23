/*
 * Request payload that names an already-audited item and the OptType to apply to it; if unset,
 * OptType is 0, which is none of Pass, Reject or Delete.
 */
using CYSAVEX.Common.Api;
using CYSAVEX.Model.Enum;

namespace CYSAVEX.Model.ApiRequestParam
{
    public class CmsAuditOptParam : SignParam
    {
        /// <summary>
        /// 已经审核的id
        /// </summary>
        public string OptId { get; set; }

        /// <summary>
        /// 审核操作
        /// </summary>
        public OptType OptType { get; set; }
    }
}
