/*
 * Typed key-value store contract: read with or without a fallback, write, test, remove one key or
 * all keys, and list keys.
 */
using System.Collections.Generic;

namespace Core.Settings
{
    public interface IKeyValueStorage
    {
        T Get<T>(string key, T defaultValue);

        bool TryGet<T>(string key, out T value);

        void Put<T>(string key, T value);

        bool IsSet<T>(string key);

        void Remove(string key);

        void Clear();

        IList<string> GetAllKeys();
    }
}
