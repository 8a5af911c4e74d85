namespace BRITEVEX.Shared.PromoCode
{
    public enum RewardType
    {
        Coins,
        Piggy,
        Gems,
        // the names RedeemPromoCodeUserAction gives the piggy bank reward and a discount on the store's products
        PiggyBank = Piggy,
        ProductDiscount = 3 // value chosen: no file of the sources gives it
    }
}
