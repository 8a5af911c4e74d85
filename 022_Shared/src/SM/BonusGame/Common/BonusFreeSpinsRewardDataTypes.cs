/*
 * Two members; AddFreeSpins is 0 and therefore the default.
 */
namespace SM.BonusGame.Common
{
    public enum BonusFreeSpinsRewardDataTypes
    {
        AddFreeSpins,
        ReplaceFreeSpins
    }
}
