namespace CYSAVEX.Model
{
    /// <summary>
    /// 可克隆实体的标记接口（见CloneEntity.Clone）
    /// </summary>
    public interface IClone
    {
    }
}
