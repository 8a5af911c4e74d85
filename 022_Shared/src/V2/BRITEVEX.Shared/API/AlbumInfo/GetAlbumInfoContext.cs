/*
 * Request options for album info; ForceUpdate is false unless passed.
 */
namespace BRITEVEX.SlotoCardsV2.API.AlbumInfo
{
    public class GetAlbumInfoContext : IGetAlbumInfoContext
    {
        public bool ForceUpdate { get; }

        public GetAlbumInfoContext(bool forceUpdate = false)
        {
            ForceUpdate = forceUpdate;
        }
    }
}
