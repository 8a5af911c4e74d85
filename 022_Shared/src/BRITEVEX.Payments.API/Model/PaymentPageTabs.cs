namespace BRITEVEX.Payments.API.Model
{
    /// <summary>
    /// перечисления для табов страници покупок
    /// </summary>
    public enum PaymentPageTabs
    {
        Coins = 0,
        Boosters = 1,
        Gems = 2,

        // value chosen
        Buy = Coins,

        // value chosen
        Main = Coins,
        PAYMENT_PLAYER_BOOSTERS = Boosters,
        GemsTab = Gems,
        CoinsTab = Coins,
        BossterTab = Boosters,
        HappyRichCards = Boosters,
        // value chosen
        PowerUp = Boosters,

        // value chosen
        Unknown = -1
    }
}
