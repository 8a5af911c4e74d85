/*
 * Adds SetProcessingState, so the state is written through this interface and read through its
 * base.
 */
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.SlotoCards.API.Storage
{
    public interface ICollectiblesProcessingStorageMutable : ICollectiblesProcessingStorage
    {
        void SetProcessingState(ReceivedCardsState state);
    }
}
