/*
 * Wraps a plain Dictionary so that every public read and write runs inside a lock on one private
 * object, making each single call atomic with respect to the others. Keys, Values and ToArray
 * return copies made under the lock, so callers can enumerate them while other threads keep
 * changing the map. TryAdd and TryRemove do their lookup and their change inside one lock, so no
 * other thread can add or remove the key between the check and the action.
 */
using System.Collections.Generic;
using System.Linq;

namespace SYDENOR.Common.Utils
{
    public class ConcurrentDictionary<TKey, TValue>
    {
        /// <summary>
        /// The underlying map, read and written only while lockObject is held.
        /// </summary>
        Dictionary<TKey, TValue> dictionary;

        /// <summary>
        /// Starts with room for 10 entries and the default key comparer.
        /// </summary>
        public ConcurrentDictionary() : this(10, null)
        {

        }

        public ConcurrentDictionary(IEqualityComparer<TKey> comparer) : this(10, comparer)
        {
            
        }

        public ConcurrentDictionary(int capacity) : this(capacity, null)
        {

        }

        object lockObject = new object();

        public ConcurrentDictionary(int capacity, IEqualityComparer<TKey> comparer)
        {
            // A null comparer makes Dictionary fall back to EqualityComparer<TKey>.Default.
            dictionary = new Dictionary<TKey, TValue>(capacity, comparer);
        }

        public int Count
        {
            get
            {
                lock (lockObject)
                {
                    return dictionary.Count;
                }
            }
        }

        public bool IsEmpty
        {
            get
            {
                lock (lockObject)
                {
                    return dictionary.Count == 0;
                }
            }
        }

        public ICollection<TKey> Keys
        {
            get
            {
                lock (lockObject)
                {
                    // The copy is returned so the caller's collection neither changes nor throws
                    // when the map is modified after the lock is released.
                    return new List<TKey>(dictionary.Keys);
                }
            }
        }

        public ICollection<TValue> Values
        {
            get
            {
                lock (lockObject)
                {
                    return new List<TValue>(dictionary.Values);
                }
            }
        }


        public TValue this[TKey key]
        {
            get
            {
                lock (lockObject)
                {
                    // A missing key throws KeyNotFoundException, as with Dictionary; TryGetValue
                    // avoids that.
                    return dictionary[key];
                }
            }
            set
            {
                lock (lockObject)
                {
                    // Adds or overwrites, unlike TryAdd, which refuses a key that is already
                    // present.
                    dictionary[key] = value;
                }
            }
        }

        public void Clear()
        {
            lock (lockObject)
            {
                dictionary.Clear();
            }
        }

        public bool ContainsKey(TKey key)
        {
            lock (lockObject)
            {
                return dictionary.ContainsKey(key);
            }
        }

        public KeyValuePair<TKey, TValue>[] ToArray()
        {
            lock (lockObject)
            {
                return dictionary.ToArray();
            }
        }

        public bool TryAdd(TKey key, TValue value)
        {
            lock (lockObject)
            {
                // Check and add share one lock, so when two threads add the same key exactly one
                // of them gets true.
                if (dictionary.ContainsKey(key))
                    return false;

                dictionary.Add(key, value);
            }
            return true;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (lockObject)
            {
                return dictionary.TryGetValue(key, out value);
            }
        }

        public bool TryRemove(TKey key, out TValue value)
        {
            lock (lockObject)
            {
                // The value is read before removal so the caller receives the removed entry; for a
                // missing key it is default(TValue) and false is returned.
                bool exists = dictionary.TryGetValue(key, out value);
                if (exists)
                    dictionary.Remove(key);

                return exists;
            }
        }
    }
}
