/*
 * Serializable enterprise balance record; per BuyModeEnum, BuyType 0 means counts and 1 means user
 * count by period, and StartDate to ExpiryDate gives the validity window.
 */
using System;

namespace CYSAVEX.Model.ApiResponseParam
{
   [Serializable]
   public class EnBalanceRetParam
    {
        public virtual string EID { get; set; }

        public virtual int BuyType { get; set; }

        public virtual DateTime StartDate { get; set; }

        public virtual DateTime ExpiryDate { get; set; }

        public virtual int Count { get; set; }

        public DateTime CreateDate { get; set; }
    }
}
