/*
 * Share payload for a finished collectibles album, holding the album id and a reward string, and
 * reporting the CollectiblesFinishAlbumSharing event.
 */
using BRITEVEX.Gifts.API.Sharing;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public class CollectiblesFinishAlbumSharing : SharingBase
    {
        public readonly int AlbumId;
        public readonly string AlbumReward;

        public CollectiblesFinishAlbumSharing(int albumId, string albumReward)
        {
            AlbumId = albumId;
            AlbumReward = albumReward;
        }

        public override SharingEvent Event => SharingEvent.CollectiblesFinishAlbumSharing;
    }
}
