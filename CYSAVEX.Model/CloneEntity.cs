/*
 * Deep-copies IClone objects by writing them to a memory stream with BinaryFormatter and reading
 * them back, so every type in the object graph must be serializable.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CYSAVEX.Model
{
    [Serializable]
    public static class CloneEntity
    {
        /// <summary>
        /// 实体类克隆
        /// 使用“序列化与反序列化”实现，场景:1.Listbox源对象克隆 2.克隆传给Api网关的参数 3.其他
        /// </summary>
        /// <typeparam name="T">该对象必须继承Model层的IClone接口</typeparam>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static T Clone<T>(this T entity) where T : IClone
        {
            if (entity == null) return default(T);
            var ms = new MemoryStream();
            var bf = new BinaryFormatter();
            bf.Serialize(ms, entity);
            // Rewind the stream so Deserialize starts at the beginning and not at the end where
            // Serialize stopped.
            ms.Position = 0;
            return (T)bf.Deserialize(ms);
        }
    }
}
