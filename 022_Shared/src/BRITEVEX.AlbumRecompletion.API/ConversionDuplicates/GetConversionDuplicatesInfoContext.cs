/*
 * Request context for duplicate conversion info, carrying only the album id.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.AlbumRecompletion.API.ConversionDuplicates
{
    public class GetConversionDuplicatesInfoContext
    {
        public int AlbumId { get; }

        public GetConversionDuplicatesInfoContext(int albumId)
        {
            AlbumId = albumId;
        }
    }
}
