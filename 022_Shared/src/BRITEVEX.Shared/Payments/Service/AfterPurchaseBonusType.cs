/*
 * Kind of bonus given after a purchase: None 0, DrinkOnUs 1, LuckySpin 2. The two Claimed names
 * are aliases for 1 and 2.
 */
namespace BRITEVEX.Shared.Payments.Service
{
    public enum AfterPurchaseBonusType
    {
        None,
        DrinkOnUs,
        LuckySpin,
        ClaimedWithFreeCoinsBonus = DrinkOnUs,
        ClaimedWithGoldBonus = LuckySpin
    }
}
