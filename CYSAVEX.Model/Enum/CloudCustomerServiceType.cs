namespace CYSAVEX.Model.Enum
{
    /// <summary> 购买云客服类型 </summary>
    public enum BuyCloudCustomerServiceType
    {
        /// <summary> 按坐席次数 </summary>
        ByTimes = 1,
    }

    /// <summary> 操作类型 </summary>
    public enum OptType
    {
        Pass = 1,
        Reject = 2,

        Delete = -1
    }

    public enum SoftType
    {
        /// <summary>
        /// Starts at 1; an unset SoftType is 0, which matches no member.
        /// </summary>
        GCS = 1,//桌面客户端

        GCP = 2//小程序
    }
}
