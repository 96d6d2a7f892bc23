using System;
using System.ComponentModel;
using System.Reflection;

namespace CYSAVEX.Common
{
    public static class EnumUtility
    {
        /// <summary>
        /// 枚举值的Description；没有Description时，nameIfNone为true返回枚举名，否则返回空串
        /// </summary>
        public static string GetDescription(Enum value, bool nameIfNone = false)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            var attr = field == null ? null : field.GetCustomAttribute<DescriptionAttribute>();
            if (attr != null)
                return attr.Description;
            return nameIfNone ? value.ToString() : string.Empty;
        }
    }
}
