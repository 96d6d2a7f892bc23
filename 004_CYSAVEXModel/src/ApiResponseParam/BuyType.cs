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
}
