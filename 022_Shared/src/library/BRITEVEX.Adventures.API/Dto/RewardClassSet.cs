/*
 * Reward classes as combinable bit flags; for example, Coins | Cards is 3, and None is 0.
 */
namespace BRITEVEX.Adventures.API.Dto
{
    [System.Flags]
    public enum RewardClassSet
    {
        None = 0,
        Coins = 1,
        Cards = 2,
        Boosters = 4,
        ChooseYourPromo = 8,
        MiniGame = 16,
        SicBo = 32,
        JackpotWheel = 64
    }
}
