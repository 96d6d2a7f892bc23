/*
 * Serializable enterprise summary of id, code, name and creation date; Code and Name are virtual
 * so subclasses may override them.
 */
using System;

namespace CYSAVEX.Model.ApiResponseParam
{
    [Serializable]
    public class EnInfoRetParam
    {
        public string Id { get; set; }

        public virtual string Code
        {
            get;
            set;
        }

        public virtual string Name
        {
            get;
            set;
        }


        public DateTime CreateDate { get; set; }
        

    }
}
