/*
 * Immutable description of one level rush reward: a mode string, a coins bucket multiplier, a
 * board id, and an optional untyped RawData payload that defaults to null. Empty is a shared
 * placeholder with empty strings and a zero multiplier.
 */
namespace BRITEVEX.LevelRush.API.Model
{
    public class LevelRushRewardDataModel
    {
        public static readonly LevelRushRewardDataModel Empty = new LevelRushRewardDataModel(string.Empty, 0, string.Empty);

        public readonly string Mode;
        public readonly double CoinsBucketMultiplier;
        public readonly string BoardId;
        
        public LevelRushRewardDataModel(string mode, double coinsBucketMultiplier, string boardId, object rawData = null)
        {
            Mode = mode;
            CoinsBucketMultiplier = coinsBucketMultiplier;
            BoardId = boardId;
            RawData = rawData;
        }

        public readonly object RawData;
    }
}
