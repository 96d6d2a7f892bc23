/*
 * Request payload that pairs a user id with an enterprise id.
 */
using CYSAVEX.Common.Api;

namespace CYSAVEX.Model.ApiRequestParam
{
    public class QuitEnterpriseModel : SignParam
    {
        public virtual string UserId { get; set; }
        public virtual string EnId { get; set; }
    }
}
