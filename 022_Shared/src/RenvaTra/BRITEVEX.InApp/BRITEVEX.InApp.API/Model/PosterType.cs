namespace BRITEVEX.InApp.API.Model
{
    /// <summary>
    /// Don't change enum order values
    /// because it is an values of input parameters
    /// </summary>
    public enum PosterType
    {
        Poster = 0,
        FeaturedGame = 1,

        // the names PosterModel gives the two kinds: a game's banner, an in-app message's poster
        Game = FeaturedGame,
        InApp = Poster,
        // the kind StickyBanner takes taps on (as the older LobbyBanner did with Poster): an in-app message's poster
        BannerClicked = Poster
    }
}
