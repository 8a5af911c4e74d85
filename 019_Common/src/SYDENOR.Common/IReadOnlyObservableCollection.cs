using System;
using System.Collections;

namespace SYDENOR.Common
{
    /// <summary>A list that can be read and watched for inserts and removals, but not changed, by its users.</summary>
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
