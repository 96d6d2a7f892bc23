/*
 * Serializable record whose lowercase property names become the exact keys under a name-keeping
 * serializer. It holds identity and contact fields, a begindate to expirationdate window, state
 * and deleted flags, and a foreign id.
 */
using System;

namespace CYSAVEX.Model.ApiResponseParam
{
    [Serializable]
    public class SpRetParam
    {
		public string id
		{
			get;
			set;
		}

		public virtual string name
		{
			get;
			set;
		}

		public virtual string nickname
		{
			get;
			set;
		}

		public virtual string namespell
		{
			get;
			set;
		}

		public virtual string code
		{
			get;
			set;
		}

		public virtual string linkman
		{
			get;
			set;
		}

		public virtual string phone
		{
			get;
			set;
		}

		public virtual DateTime begindate
		{
			get;
			set;
		}

		public virtual DateTime expirationdate
		{
			get;
			set;
		}

		public virtual int state
		{
			get;
			set;
		}

		public virtual int isdeleted
		{
			get;
			set;
		}

		public virtual string foreignid
		{
			get;
			set;
		}

		public DateTime createdate
		{
			get;
			set;
		}


    }
}
