/*
 * Reward kinds; PiggyBank aliases Piggy (1), and Gems is 2.
 */
namespace BRITEVEX.Shared.PromoCode
{
    public enum RewardType
    {
        Coins,
        Piggy,
        Gems,
        PiggyBank = Piggy,
        ProductDiscount = 3 // value chosen
    }
}
