namespace CYSAVEX.MelvoTor.Model
{
    /// <summary>
    /// 座席端坐席创建参数基类
    /// </summary>
    public partial class AgentCreateBaseParam
    {
    }
}
