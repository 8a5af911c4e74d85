/*
 * View model for a card on the crafting screen. A factory picks the subclass, and plus and minus
 * requests are raised as events for a listener, because this class never changes SelectedCardCount
 * itself.
 */
using System;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles.ViewModel
{
    public class CraftingCardViewModel : CardViewModel
    {
        /// <summary>
        /// The events start as empty delegates, so raising them with no subscriber does not throw.
        /// </summary>
        public event Action<CraftingCardViewModel> PlusCardEvent = (a) => { };
        public event Action<CraftingCardViewModel> MinusCardEvent = (a) => { };
        public readonly int BeginCardCount;
        public readonly int BenefitPercent;
        public readonly int StarsMultiplier;
        public int SelectedCardCount;
        public CardModel CardModel;

        public static CraftingCardViewModel Build(CardModel model, int benefitPercent, int starsMultiplier)
        {
            // The puzzle flag is checked before the V2 flag, so a card flagged as both becomes a
            // puzzle view model.
            if (model.IsPuzzleCard)
            {
                return new CraftingPuzzleCardViewModel(model, benefitPercent, starsMultiplier);
            }
            
            if (model.IsV2Card)
            {
                return new CraftingV2CardViewModel(model, benefitPercent, starsMultiplier);
            }
            
            return new CraftingCardViewModel(model, benefitPercent, starsMultiplier);
        }
        
        public CraftingCardViewModel(CardModel model, int benefitPercent, int starsMultiplier) : base(model)
        {
            BenefitPercent = benefitPercent;
            // One copy is held back, so a card with Count 3 starts at 2.
            BeginCardCount = model.Count - 1;
            CardModel = model;
            StarsMultiplier = starsMultiplier;
        }

        public void AddCard()
        {
            PlusCardEvent(this);
        }

        public void SubtractCard()
        {
            MinusCardEvent(this);
        }
    }
}
