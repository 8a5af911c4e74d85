namespace BRITEVEX.SecondCurrency.API.Enum
{
    public enum BalanceUpdateType
    {
        Silent = 0,
        WithAnimation = 1,
        // the balance refreshed after gems were bought (ExtendGiftCardsController): shown with its animation
        AfterPurchase = WithAnimation,
        // the same after gems bought in the store (BuySecondCurrencyResultCommand)
        SecondCurrencyBoughtClient = AfterPurchase,
        // the balance refreshed after the player's own action, such as a bonus game that awarded the currency
        // (HappyPawsProgressiveDataBuilder): value chosen: no file of the sources gives it
        UserAction = 2,
        // the gems a collected gift gave (UserBonusController): the same refresh after what the player collected
        Increment = UserAction,
    }
}
