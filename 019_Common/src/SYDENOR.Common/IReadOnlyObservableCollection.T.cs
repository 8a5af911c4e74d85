/*
 * Typed view of the observable collection, with an indexer that hides the object-typed one.
 */
using System.Collections.Generic;

namespace SYDENOR.Common
{
    public interface IReadOnlyObservableCollection<T> : IReadOnlyObservableCollection, IEnumerable<T>
    {
        new T this[int index] { get; }
    }
}
