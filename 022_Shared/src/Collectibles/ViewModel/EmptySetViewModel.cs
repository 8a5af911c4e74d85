namespace BRITEVEX.Shared.Collectibles.ViewModel
{
    /// <summary>
    /// Заглушка для сета-пустышки. 
    /// 3 сет - сет-пустышка в конце каждого альбома, является альбом-сетом.
    /// </summary>
    public class EmptySetViewModel : SetViewModelBase
    {
    }
}
