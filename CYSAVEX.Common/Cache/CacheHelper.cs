using System.Collections.Concurrent;

namespace CYSAVEX.Common.Cache
{
    /// <summary>
    /// 进程内缓存
    /// </summary>
    public static class CacheHelper
    {
        private static readonly ConcurrentDictionary<string, object> cache = new ConcurrentDictionary<string, object>();

        public static void SetCache(string key, object value)
        {
            cache[key] = value;
        }

        public static object GetCache(string key)
        {
            object value;
            return cache.TryGetValue(key, out value) ? value : null;
        }

        public static void RemoveCache(string key)
        {
            object value;
            cache.TryRemove(key, out value);
        }
    }
}
