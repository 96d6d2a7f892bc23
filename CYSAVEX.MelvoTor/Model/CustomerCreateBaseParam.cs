namespace CYSAVEX.MelvoTor.Model
{
    /// <summary>
    /// 客户端客户创建参数基类
    /// </summary>
    public partial class CustomerCreateBaseParam
    {
    }
}
