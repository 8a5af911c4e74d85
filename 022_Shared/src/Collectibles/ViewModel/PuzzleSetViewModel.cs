using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles.ViewModel
{
    /// <summary>
    /// Модель для сетов, полностью состоящих из пазлов(9 частей)
    /// </summary>
    public class PuzzleSetViewModel : SetViewModel
    {
        public PuzzleSetViewModel(SetModel model) : base(model)
        {
        }
    }
}
