using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles.ViewModel
{
    /// <summary>
    /// Модель для сетов, полностью состоящих из пазлов-сантар(2 части)
    /// </summary>
    public class PuzzleSantaSetViewModel : SetViewModel
    {
        public PuzzleSantaSetViewModel(SetModel model) : base(model)
        {
        }
    }
}
