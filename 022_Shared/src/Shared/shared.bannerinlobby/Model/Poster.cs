/*
 * Describes a lobby banner poster as a URL and an action type, both set once in the constructor;
 * Default has an empty URL with the OpenPaymentPage action, and LaunchGamePoster also carries a
 * game id.
 */
namespace BRITEVEX.Shared.BannerInLobby.Model
{
  public class Poster
  {
    public static readonly Poster Default = new Poster(string.Empty, PosterActionType.OpenPaymentPage);
    public readonly string Url;
    public readonly PosterActionType ActionType;

    public Poster(string url, PosterActionType actionType)
    {
      Url = url;
      ActionType = actionType;
    }
  }

  public class LaunchGamePoster : Poster
  {
    public readonly int GameId;

    public LaunchGamePoster(string url, PosterActionType actionType, int gameId) :
      base(url, actionType)
    {
      GameId = gameId;
    }
  }
}
