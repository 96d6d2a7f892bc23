/*
 * Request to join an enterprise, carrying the user id, the enterprise id and the validation text.
 */
using System;
using CYSAVEX.Common.Api;

namespace CYSAVEX.Model.ApiResponseParam
{
     [Serializable]
    public class JoinEnParam : SignParam
    {
        public virtual string UserId { get; set; }
        public virtual string EnId { get; set; }
        public virtual string ValidInfo { get; set; }
    }
}
