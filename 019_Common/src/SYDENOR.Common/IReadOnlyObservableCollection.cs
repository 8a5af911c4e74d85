/*
 * Untyped read-only observable collection: count, indexer, lookup, copy, and a CollectionChanged
 * event with sender and arguments.
 */
using System;
using System.Collections;

namespace SYDENOR.Common
{
    public interface IReadOnlyObservableCollection : IEnumerable
    {
        event Action<object, CollectionChangedEventArgs> CollectionChanged;

        int Count { get; }

        object this[int index] { get; }

        int IndexOf(object item);

        bool Contains(object item);

        void CopyTo(object[] array, int arrayIndex);
    }
}
