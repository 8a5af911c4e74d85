/*
 * Supplies an album id and a view context for duplicate conversion.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.AlbumRecompletion.API.ConversionDuplicates
{
    public interface IConversionDuplicatesContext
    {
        int AlbumId { get; }
        IViewContext ViewContext { get; }
    }
}
