namespace BRITEVEX.Shared.PromoCode
{
    public enum RewardType
    {
        Coins,
        Piggy,
        Gems
    }
}
