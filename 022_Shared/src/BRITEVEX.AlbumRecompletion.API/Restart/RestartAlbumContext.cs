/*
 * Immutable restart-album context holding only the view context, which is set once in the
 * constructor.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.AlbumRecompletion.API.Restart
{
    public class RestartAlbumContext : IRestartAlbumContext
    {
        public IViewContext ViewContext { get; }

        public RestartAlbumContext(IViewContext viewContext)
        {
            ViewContext = viewContext;
        }
    }
}
