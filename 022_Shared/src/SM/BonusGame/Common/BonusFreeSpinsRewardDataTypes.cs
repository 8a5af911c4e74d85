namespace SM.BonusGame.Common
{
    // How a bonus game's free spins prize changes the machine's free spins: added to those running, or in their place.
    public enum BonusFreeSpinsRewardDataTypes
    {
        AddFreeSpins,
        ReplaceFreeSpins
    }
}
