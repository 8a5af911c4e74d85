/*
 * Readonly pair of a reward type and a value; Invalid (-1) marks a type string the parser did not
 * recognise.
 */
namespace BRITEVEX.Shared.Raffles.Model
{
    public class WinReward
    {
        public enum Type
        {
            Invalid = -1,
            Coins = 0
        }

        public readonly Type RewardType;

        public readonly long Value;

        public WinReward(Type rewardType, long value)
        {
            RewardType = rewardType;
            Value = value;
        }
    }
}
