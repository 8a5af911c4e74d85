/*
 * Keeps the latest ReceivedCardsState in a reactive property; readers use the read-only
 * ProcessingState, and SetProcessingState, from the mutable interface, is the only member here
 * that changes it.
 */
using SYDENOR.Common;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.SlotoCards.API.Storage
{
    public class CollectiblesProcessingStorage : ICollectiblesProcessingStorageMutable
    {
        private readonly ReactiveProperty<ReceivedCardsState> _receivedCardsProcessingDeferred;

        public CollectiblesProcessingStorage()
        {
            _receivedCardsProcessingDeferred = new ReactiveProperty<ReceivedCardsState>();
        }

        public IReadOnlyProperty<ReceivedCardsState> ProcessingState => _receivedCardsProcessingDeferred;
        
        /// <summary>
        /// Replaces the whole snapshot, since ReceivedCardsState has no setters.
        /// </summary>
        public void SetProcessingState(ReceivedCardsState state)
        {
            _receivedCardsProcessingDeferred.Set(state);
        }
    }
}
