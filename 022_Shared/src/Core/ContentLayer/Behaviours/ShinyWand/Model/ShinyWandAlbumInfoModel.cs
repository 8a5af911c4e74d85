/*
 * Immutable album entry holding an id and its card and set ids. Empty has AlbumId 0, which the
 * caching service treats as meaning there is no album.
 */
namespace BRITEVEX.ShinyWand.Api.Model
{
    public class ShinyWandAlbumInfoModel
    {
        public static readonly ShinyWandAlbumInfoModel Empty = new ShinyWandAlbumInfoModel(0, new int[0], new int[0]);
        
        public readonly int AlbumId;
        public readonly int[] CardIds;
        public readonly int[] SetIds;

        public ShinyWandAlbumInfoModel(int albumId, int[] cardIds, int[] setIds)
        {
            AlbumId = albumId;
            CardIds = cardIds;
            SetIds = setIds;
        }
    }
}
