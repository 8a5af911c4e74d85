/*
 * Fixed-size slot array that raises Changed with the slot index whenever a slot receives a
 * different object.
 */
using System;

namespace Evtero.Graphics
{
    public class IndexedItemCollection<T> where T : class
    {
        private readonly T[] _items;

        public IndexedItemCollection(int count)
        {
            _items = new T[count];
        }

        public event Action<int> Changed;

        public int Count
        {
            get { return _items.Length; }
        }

        public T this[int index]
        {
            get { return _items[index]; }
            set
            {
                // Compares by reference, so assigning the same instance again raises nothing; an
                // index outside 0..Count-1 throws from the array.
                if (!ReferenceEquals(_items[index], value))
                {
                    _items[index] = value;
                    if (Changed != null)
                        Changed(index);
                }
            }
        }
    }
}
