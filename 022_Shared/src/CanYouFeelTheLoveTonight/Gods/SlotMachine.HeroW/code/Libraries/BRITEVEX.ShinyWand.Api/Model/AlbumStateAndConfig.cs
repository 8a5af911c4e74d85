/*
 * Pairs an album's config with per-set progress. Empty is the single shared value the data builder
 * returns when validation fails, so callers can compare against it by reference.
 */
namespace BRITEVEX.ShinyWand.Album.Model
{
    public class AlbumStateAndConfig
    {
        public readonly AlbumConfig Config;
        public readonly AlbumSet[] Sets;
        
        public AlbumStateAndConfig(AlbumConfig config, AlbumSet[] sets)
        {
            Config = config;
            Sets = sets;
        }
        
        public static readonly AlbumStateAndConfig Empty = new AlbumStateAndConfig(AlbumConfig.Empty, new AlbumSet[0]);
    }
}
