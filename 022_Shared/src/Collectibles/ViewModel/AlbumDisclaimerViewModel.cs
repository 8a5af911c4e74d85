namespace BRITEVEX.Shared.Collectibles.ViewModel
{
    /// <summary>
    /// Заглушка для сета-дисклеймера.
    /// </summary>
    public class AlbumDisclaimerViewModel : SetViewModelBase
    {
    }
}
