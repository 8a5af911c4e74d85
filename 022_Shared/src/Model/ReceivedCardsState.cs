/*
 * Snapshot of received card ids, split into those still being processed and those already
 * processed, which CollectiblesProcessingStorage holds. The sequences are stored as given, so a
 * lazy sequence is evaluated again each time it is enumerated.
 */
using System.Collections.Generic;

namespace BRITEVEX.SlotoCards.API.Model
{
    public class ReceivedCardsState
    {
        public ReceivedCardsState(IEnumerable<int> processingCards, IEnumerable<int> processedCards)
        {
            ProcessingCards = processingCards;
            ProcessedCards = processedCards;
        }

        public IEnumerable<int> ProcessingCards { get; }
    
        public IEnumerable<int> ProcessedCards { get; }
    }
}
