/*
 * Serializable enterprise list item; it implements IClone, so CloneEntity.Clone can copy it, and
 * its plain auto-properties raise no change notifications.
 */
using System;
using GalaSoft.MvvmLight;

namespace CYSAVEX.Model.ApiResponseParam
{
    /// <summary>
    /// 我的企业列表返回参数
    /// </summary>
    [Serializable]
    public class EnListRetParam : ViewModelBase, IClone
    {
        public string UserEnMapID { get; set; }

        public string ID { get; set; }
        
        public virtual string Code { get; set; }

        public virtual string Name { get; set; }

        /// <summary>
        /// EnterpriseModel reads 0 as under review and 1 as active.
        /// </summary>
        public int State { get; set; }

        /// <summary>
        /// EnterpriseModel shows 1 as manager and any other value as an ordinary member.
        /// </summary>
        public virtual int IsManager { get; set; }

        public string LinkMan { get; set; }

        public string Phone { get; set; }

        public DateTime CreateDate { get; set; }

        public string ServiceName { get; set; }

        public string ServiceCode { get; set; }
        
    }
}
