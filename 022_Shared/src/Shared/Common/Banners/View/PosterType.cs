/*
 * Poster kinds: Poster 0 and FeaturedGame 1.
 */
namespace BRITEVEX.Shared.BannerInLobby.View
{
    public enum PosterType
    {
        Poster = 0,
        
        FeaturedGame = 1,
    }
}
