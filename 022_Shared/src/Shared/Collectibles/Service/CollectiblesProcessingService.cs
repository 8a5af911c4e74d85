/*
 * Tracks received card ids in two lists, processing and processed, kept in mutable storage as one
 * ReceivedCardsState. Cards are first appended to the processing list, and later moved to the
 * processed list once they are reported again. Each update reads the saved state, builds a new
 * state and writes it back whole.
 */
using System.Linq;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.SlotoCards.API.Storage;

namespace BRITEVEX.Shared.Collectibles.Service
{
	public class CollectiblesProcessingService : ICollectiblesProcessingService
	{
		private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("CollectiblesProcessingService");

		private readonly ICollectiblesProcessingStorageMutable _collectiblesProcessingStorage;

		public CollectiblesProcessingService(
			ICollectiblesProcessingStorageMutable collectiblesProcessingStorage)
		{
			_collectiblesProcessingStorage = collectiblesProcessingStorage;
		}

		public void UpdateProcessingCardsState(CardsReceivedInfo cardsReceivedInfo)
		{
			var state = _collectiblesProcessingStorage.ProcessingState.Value;
			// A missing saved state is treated as two empty lists.
			var prevProcessingCards = state?.ProcessingCards ?? Enumerable.Empty<int>();
			var prevProcessedCards = state?.ProcessedCards ?? Enumerable.Empty<int>();
			// Appends without removing duplicates, so a card received twice is listed twice while
			// processing.
			var newProcessingCards = prevProcessingCards.Concat(cardsReceivedInfo.cards)
				.ToArray();
			var updatedState = new ReceivedCardsState(newProcessingCards, prevProcessedCards);
			_collectiblesProcessingStorage.SetProcessingState(updatedState);
		}

		public void UpdateProcessedCardsState(CardsReceivedInfo cardsReceivedInfo)
		{
			// Null or empty input returns early and leaves the stored state untouched.
			if (cardsReceivedInfo?.cards == null || cardsReceivedInfo.cards.Length == 0)
				return;

			var savedState = _collectiblesProcessingStorage.ProcessingState.Value;
			var prevProcessingCards = savedState?.ProcessingCards ?? Enumerable.Empty<int>();
			var newProcessedCards = (savedState?.ProcessedCards ?? Enumerable.Empty<int>())
				.Concat(cardsReceivedInfo.cards)
				.Distinct()
				.ToArray();
			// Except also collapses duplicates. For example, processing [3,5,5], processed [1] and
			// received [5,7] give processed [1,5,7] and processing [3].
			var newProcessingCards = prevProcessingCards.Except(newProcessedCards)
				.ToArray();
			var updatedState = new ReceivedCardsState(newProcessingCards, newProcessedCards);
			_collectiblesProcessingStorage.SetProcessingState(updatedState);
		}
	}
}
