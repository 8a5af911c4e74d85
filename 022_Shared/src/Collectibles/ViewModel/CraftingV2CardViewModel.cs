/*
 * Subclass that CraftingCardViewModel.Build chooses for V2 cards that are not puzzle cards. It
 * adds no state or behaviour.
 */
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles.ViewModel
{
    /// <summary>
    /// Модель для двухсложных пазлов(сантара)
    /// </summary>
    public class CraftingV2CardViewModel : CraftingCardViewModel
    {
        public CraftingV2CardViewModel(CardModel model, int benefitPercent, int starsMultiplier) : base(model, benefitPercent, starsMultiplier)
        {
        }
    }
}
