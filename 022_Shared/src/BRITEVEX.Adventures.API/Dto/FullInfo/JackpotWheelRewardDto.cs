/*
 * Jackpot wheel reward data, carrying only the game id.
 */
#pragma warning disable 1591
namespace BRITEVEX.Adventures.API.Dto.FullInfo
{
    public class JackpotWheelRewardDto
    {
        public string gameId;
    }
}
#pragma warning restore 1591
