/*
 * Result of a mini game, identified by its game id.
 */
namespace BRITEVEX.PickGame.API.Model.Rewards.RewardResult
{
    public class MiniGameRewardResultModel
    {
        public readonly string GameId;

        public MiniGameRewardResultModel(string gameId)
        {
            GameId = gameId;
        }
    }
}
