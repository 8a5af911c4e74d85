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
        Game = FeaturedGame,
        InApp = Poster,
        BannerClicked = Poster
    }
}
