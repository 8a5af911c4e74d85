/*
 * Exposes the received-cards processing state as a read-only property, and the mutable interface
 * extends it with a setter.
 */
using SYDENOR.Common;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.SlotoCards.API.Storage
{
    public interface ICollectiblesProcessingStorage
    {
        IReadOnlyProperty<ReceivedCardsState> ProcessingState { get; }
    }
}
