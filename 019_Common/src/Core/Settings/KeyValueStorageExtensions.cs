/*
 * Reads a key with default(T) as the fallback, for example null or zero.
 */
namespace Core.Settings
{
    public static class KeyValueStorageExtensions
    {
        public static T Get<T>(this IKeyValueStorage storage, string key)
        {
            return storage.Get(key, default(T));
        }
    }
}
