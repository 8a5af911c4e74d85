/*
 * Immutable context for duplicate conversion: the target album id and the view context, both fixed
 * at construction.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.AlbumRecompletion.API.ConversionDuplicates
{
    public class ConversionDuplicatesContext : IConversionDuplicatesContext
    {
        public int AlbumId { get; }
        public IViewContext ViewContext { get; }

        public ConversionDuplicatesContext(IViewContext viewContext, int albumId)
        {
            AlbumId = albumId;
            ViewContext = viewContext;
        }
    }
}
