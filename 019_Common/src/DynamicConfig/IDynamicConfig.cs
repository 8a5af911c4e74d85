/*
 * Read access to a prefix-resolved configuration. Prefix changes take effect only after Build is
 * called.
 */
using System.Collections.Generic;

namespace DynamicConfig
{
    public interface IDynamicConfig
    {
        void SetPrefixes(params string[] prefixes);
        void InsertPrefix(int index, string prefix);
        void Build();
        T Get<T>(string keyPath);
        List<TItem> GetListOf<TItem>(string keyPath);
        /// <summary>
        /// Default implementation that copies the converted list into an array, so it follows the
        /// same empty-list rules as GetListOf.
        /// </summary>
        TItem[] GetArrayOf<TItem>(string keyPath) => GetListOf<TItem>(keyPath).ToArray();
        bool TryGet<T>(string keyPath, out T value);
        IEnumerable<string> AllKeys { get; }
    }
}
