/*
 * Keeps items in an unsorted list and picks the highest-priority item at dequeue time with a
 * linear scan that uses the supplied comparison. Enqueue takes constant time and TryDequeue takes
 * linear time. Items can also be removed by predicate or by equality, and enumeration walks a
 * snapshot copy of the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RemoteResources
{
    public class PriorityQueue<T> : IEnumerable<T>
    {
        private readonly Comparison<T> _comparison;
        private readonly List<T> _items = new List<T>();

        public PriorityQueue(Comparison<T> comparison)
        {
            _comparison = comparison;
        }

        public int Count => _items.Count;

        public void Enqueue(T item)
        {
            _items.Add(item);
        }

        public bool TryDequeue(out T item)
        {
            if (_items.Count == 0)
            {
                item = default(T);
                return false;
            }
            int best = 0;
            for (int i = 1; i < _items.Count; i++)
            {
                // Strict greater-than keeps the earliest of equal items, so ties come out in
                // insertion order; for example, priorities 2, 5, 5 dequeue the 5 at index 1 first.
                if (_comparison(_items[i], _items[best]) > 0)
                {
                    best = i;
                }
            }
            item = _items[best];
            _items.RemoveAt(best);
            return true;
        }

        public T Remove(Func<T, bool> predicate)
        {
            int index = _items.FindIndex(i => predicate(i));
            if (index < 0)
            {
                // Returns default instead of throwing, so for reference types a null result means
                // no match.
                return default(T);
            }
            T item = _items[index];
            _items.RemoveAt(index);
            return item;
        }

        public bool Remove(T item)
        {
            return _items.Remove(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates a copy, so the queue can be changed while a caller loops over it.
            return _items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
