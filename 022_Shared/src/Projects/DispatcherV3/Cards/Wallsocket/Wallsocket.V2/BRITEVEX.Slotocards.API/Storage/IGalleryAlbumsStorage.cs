/*
 * Exposes gallery album ids as a read-only observable collection of int.
 */
using SYDENOR.Common;

namespace BRITEVEX.SlotoCards.API.Storage
{
    public interface IGalleryAlbumsStorage
    {
        IReadOnlyObservableCollection<int> Albums { get; }
    }
}
