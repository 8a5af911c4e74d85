/*
 * Immutable input for the minigame creation command: a token string and the game id.
 */
namespace BRITEVEX.Jackpot.API.Parameters
{
  public class CreateJackpotMinigameCommandParameters
  {
    public readonly string Token;
    public readonly int GameId;

    public CreateJackpotMinigameCommandParameters(string token, int gameId)
    {
      Token = token;
      GameId = gameId;
    }
  }
}
