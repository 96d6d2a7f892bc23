using System;

namespace CYSAVEX.Model
{
    /// <summary>
    /// 这是实体类的基类
    /// </summary>
    [Serializable]
    public class BaseModel : IClone
    {
       
    }
}
