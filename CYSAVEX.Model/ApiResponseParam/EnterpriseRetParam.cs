/*
 * Serializable enterprise record from the API with identity, agent link, purchase mode, state
 * flags and the remaining count, expiry and user count; UserOrEnInfo nests it next to
 * LoginRetParam.
 */
using System;

namespace CYSAVEX.Model.ApiResponseParam
{
    [Serializable]
    public class EnterpriseRetParam
    {
        public string Id { get; set; }

		public virtual string Name
		{
			get;
			set;
		}

		public virtual string Code
		{
			get;
			set;
		}

		public virtual string Namespell
		{
			get;
			set;
		}

		public virtual string Nickname
		{
			get;
			set;
		}

		public virtual string Linkman
		{
			get;
			set;
		}

		public virtual string Phone
		{
			get;
			set;
		}

		public virtual string SpId
		{
			get;
			set;
		}

		public virtual string Agentnumber
		{
			get;
			set;
		}

		public virtual string Agentname
		{
			get;
			set;
		}

        /// <summary>
        /// An instance whose BuyType is never set keeps time (1), not the enum's zero value,
        /// number.
        /// </summary>
        public BuyType BuyType { get; set; } = BuyType.time;
        public virtual int State
		{
			get;
			set;
		}

		public virtual int isdelete
		{
			get;
			set;
		}

		public virtual string ForeignId
		{
			get;
			set;
		}

		public virtual DateTime CreateDate
		{
			get;
			set;
		}
        
		public int Remaincount
		{
			get;
			set;
		}

		public DateTime Expirationdate
		{
			get;
			set;
		}

		public int Usercount
		{
			get;
			set;
		}
    }
}
