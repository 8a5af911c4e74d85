/*
 * Supplies the view context for album recompletion.
 */
using SYDENOR.Common.UI;


namespace BRITEVEX.AlbumRecompletion.API
{
    public interface IAlbumRecompletionContext
    {
        IViewContext ViewContext { get; }
    }
}
