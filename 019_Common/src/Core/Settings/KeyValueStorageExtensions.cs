namespace Core.Settings
{
    public static class KeyValueStorageExtensions
    {
        /// <summary>
        /// The value kept under the key, or the type's default when none is kept.
        /// </summary>
        public static T Get<T>(this IKeyValueStorage storage, string key)
        {
            return storage.Get(key, default(T));
        }
    }
}
