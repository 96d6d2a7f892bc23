namespace CYSAVEX.Model.ApiResponseParam
{
    /// <summary>
    /// 购买类型：
    /// 0次数购买
    /// 1时间购买
    /// </summary>
    public enum BuyType
    {
        /// <summary>
        /// EnBalanceRetParam.BuyType carries these values as a plain int.
        /// </summary>
        number = 0,
        time = 1
    }

    /// <summary>
    /// 余额的购买方式（EnBalanceRetParam.BuyType）：次数与BuyType.number相同，用户数（按期限）与BuyType.time相同
    /// </summary>
    public enum BuyModeEnum
    {
        次数购买 = 0,
        用户数购买 = 1
    }
}
