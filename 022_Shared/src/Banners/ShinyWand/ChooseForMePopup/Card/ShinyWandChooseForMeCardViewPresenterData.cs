/*
 * Bundles what one card presenter needs into a single construction parameter: the card view
 * manager that builds the visual, the shared positions calculator and the card id.
 */
using BRITEVEX.ShinyWand.View.ChooseForMe.Card.Calculator;
using BRITEVEX.SlotoCardsV2.API.Card;

namespace BRITEVEX.ShinyWand.View.ChooseForMe.Card
{
    public class ShinyWandChooseForMeCardViewPresenterData
    {
        public readonly IExternalCardViewManager CardViewManager;
        public readonly ShinyWandCardsPositionsCalculator Calculator;
        public readonly int CardId;

        public ShinyWandChooseForMeCardViewPresenterData(IExternalCardViewManager cardViewManager,
            ShinyWandCardsPositionsCalculator calculator, int cardId)
        {
            CardViewManager = cardViewManager;
            Calculator = calculator;
            CardId = cardId;
        }
    }
}
