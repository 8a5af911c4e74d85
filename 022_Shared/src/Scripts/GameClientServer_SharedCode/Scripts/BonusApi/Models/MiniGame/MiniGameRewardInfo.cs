/*
 * Mini-game reference by a string game id and a game type.
 */
namespace BRITEVEX.Bonuses.API.Models.MiniGame
{
    public class MiniGameRewardInfo
    {
        public string gameId;
        public string gameType;
    }
}
