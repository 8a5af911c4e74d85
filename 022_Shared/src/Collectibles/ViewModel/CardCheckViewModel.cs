using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles.ViewModel
{
    /// <summary>
    /// Viewmodel для карт, которые можно отмечать чекбоксом
    /// </summary>
    public class CardCheckViewModel : CardViewModel
    {
        public bool IsSelected;

        public CardCheckViewModel(CardModel model) : base(model)
        {
        }
    }
}
