using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles.ViewModel
{
    /// <summary>
    /// Модель для пазлов, состоящих из 9 частей(курица)
    /// </summary>
    public class CraftingPuzzleCardViewModel : CraftingCardViewModel
    {
        public CraftingPuzzleCardViewModel(CardModel model, int benefitPercent, int starsMultiplier) : base(model, benefitPercent, starsMultiplier)
        {
        }
    }
}
