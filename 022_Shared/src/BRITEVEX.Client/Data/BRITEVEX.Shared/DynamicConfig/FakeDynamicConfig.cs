/*
 * IDynamicConfig implementation that holds no data. Its setup calls do nothing, and every lookup
 * yields the type's default, an empty list or a false TryGet, so callers see every key as absent.
 */
namespace BRITEVEX.Shared.Utils {
    using DynamicConfig;
    using System.Collections.Generic;

    public class FakeDynamicConfig : IDynamicConfig {
        public void SetPrefixes(params string[] prefixes) { }

        public void InsertPrefix(int index, string prefix) { }
        public void Build() { }

        /// <summary>
        /// For example, a bool key reads false and a string key reads null.
        /// </summary>
        public T Get<T>(string keyPath) {
            return default(T);
        }

        public List<TItem> GetListOf<TItem>(string keyPath) 
        {
            return new List<TItem>(0);
        }

        public bool TryGet<T>(string keyPath, out T value) {
            value = default(T);
            return false;
        }

        public IEnumerable<string> AllKeys { get { return new List<string>(0); }  }

    }
}
