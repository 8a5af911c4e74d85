/*
 * Album id with its set configs; the shared Empty instance has id 0 and no sets, and is one object
 * reused by every caller.
 */
namespace BRITEVEX.ShinyWand.Album.Model
{
    public class AlbumConfig
    {
        public readonly SetConfig[] Sets;
        public readonly int AlbumId;

        public AlbumConfig(int albumId, SetConfig[] sets)
        {
            AlbumId = albumId;
            Sets = sets;
        }

        public static readonly AlbumConfig Empty = new AlbumConfig(0, new SetConfig[0]);
    }
}
