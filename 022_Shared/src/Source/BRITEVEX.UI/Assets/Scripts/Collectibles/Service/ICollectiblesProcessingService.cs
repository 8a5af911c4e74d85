/*
 * Contract with two synchronous updates, each taking a CardsReceivedInfo, for processing and
 * processed card states.
 */
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles.Service
{
    public interface ICollectiblesProcessingService
    {
        void UpdateProcessingCardsState(CardsReceivedInfo cardsReceivedInfo);

        void UpdateProcessedCardsState(CardsReceivedInfo cardsReceivedInfo);
    }
}
