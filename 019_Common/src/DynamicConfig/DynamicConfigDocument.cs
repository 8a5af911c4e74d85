/*
 * Collects flattened key paths and their raw values, then turns them into a lookup table by
 * applying prefix overrides. Build first copies every key that has no '@' in it. Then, for each
 * prefix in list order, it copies every key that ends in "@prefix", with that suffix stripped, so
 * later prefixes overwrite earlier ones. Get, TryGet, GetListOf and AllKeys read only the table
 * made by the most recent Build, so before the first Build they find nothing. Values are converted
 * on read: a direct cast first, then enums, then TimeSpan, then Convert.ChangeType with the
 * invariant culture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DynamicConfig
{
    internal sealed class DynamicConfigDocument : IDynamicConfig
    {
        private const char PrefixMark = '@';

        private readonly Dictionary<string, object> _raw = new Dictionary<string, object>(StringComparer.Ordinal);
        private readonly List<string> _prefixes = new List<string>();
        /// <summary>
        /// Build replaces this whole table at once and never changes it in place.
        /// </summary>
        private Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.Ordinal);

        internal void SetRaw(string keyPath, object value)
        {
            _raw[keyPath] = value;
        }

        public void SetPrefixes(params string[] prefixes)
        {
            _prefixes.Clear();
            _prefixes.AddRange(prefixes);
        }

        public void InsertPrefix(int index, string prefix)
        {
            _prefixes.Insert(index, prefix);
        }

        public void Build()
        {
            var values = new Dictionary<string, object>(StringComparer.Ordinal);
            // A key with '@' anywhere in it is left out of the base set, even when no active
            // prefix ever matches it.
            foreach (var pair in _raw.Where(p => p.Key.IndexOf(PrefixMark) < 0))
            {
                values[pair.Key] = pair.Value;
            }
            foreach (string prefix in _prefixes)
            {
                string suffix = PrefixMark + prefix;
                // Only the suffix is matched. With prefix dev, the key "a@b@dev" gives the key
                // "a@b".
                foreach (var pair in _raw.Where(p => p.Key.EndsWith(suffix, StringComparison.Ordinal)))
                {
                    values[pair.Key.Substring(0, pair.Key.Length - suffix.Length)] = pair.Value;
                }
            }
            _values = values;
        }

        public IEnumerable<string> AllKeys => _values.Keys;

        public T Get<T>(string keyPath)
        {
            T value;
            return TryGet(keyPath, out value) ? value : default(T);
        }

        public List<TItem> GetListOf<TItem>(string keyPath)
        {
            object raw;
            // Strings are excluded explicitly because a string is an IEnumerable of chars. A
            // missing key or a value that is not a list gives an empty list. A failed conversion
            // of an item throws here, which TryGet does not do.
            if (!_values.TryGetValue(keyPath, out raw) || !(raw is IEnumerable items) || raw is string)
            {
                return new List<TItem>(0);
            }
            return items.Cast<object>().Select(Convert<TItem>).ToList();
        }

        public bool TryGet<T>(string keyPath, out T value)
        {
            object raw;
            if (!_values.TryGetValue(keyPath, out raw))
            {
                value = default(T);
                return false;
            }
            try
            {
                value = Convert<T>(raw);
                return true;
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException || ex is ArgumentException)
            {
                value = default(T);
                return false;
            }
        }

        private static T Convert<T>(object raw)
        {
            // A null raw value gives default(T), for example 0 for int.
            if (raw == null || raw is T)
            {
                return raw == null ? default(T) : (T)raw;
            }
            // Nullable types are unwrapped here, so an int? read of the raw value "5" gives 5.
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type.IsEnum)
            {
                // Strings are parsed without regard to case; numbers are mapped with ToObject. An
                // unknown name throws ArgumentException.
                return (T)(raw is string s ? Enum.Parse(type, s, true) : Enum.ToObject(type, raw));
            }
            if (type == typeof(TimeSpan))
            {
                // The value's text is parsed, for example "00:01:30" gives 90 seconds.
                return (T)(object)TimeSpan.Parse(raw.ToString(), CultureInfo.InvariantCulture);
            }
            return (T)System.Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
        }
    }
}
