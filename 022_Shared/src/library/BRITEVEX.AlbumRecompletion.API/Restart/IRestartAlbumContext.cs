/*
 * Supplies the view context for restarting an album.
 */
using SYDENOR.Common.UI;


namespace BRITEVEX.AlbumRecompletion.API.Restart
{
    public interface IRestartAlbumContext
    {
        IViewContext ViewContext { get; }
    }
}
