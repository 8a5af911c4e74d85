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

        // The coins tab as another version names it (CompositeBetRunOutOfCoinsFlowCommand opens the store there).
        // value chosen: no file of the sources gives it
        Buy = Coins,

        // The store's first tab, as the arena's LevelPromotionController names it.
        // value chosen: no file of the sources gives it
        Main = Coins,
        // the boosters tab as FeatureIconEventHandlerController names it
        PAYMENT_PLAYER_BOOSTERS = Boosters,
        // the gems tab as OpenBuyGemsUserAction names it
        GemsTab = Gems,
        // the coins and boosters tabs as OpenBuyCoinsUserAction and OpenBoostersUserAction name them
        CoinsTab = Coins,
        BossterTab = Boosters,
        // the boosters tab as the arena's BonusBoostersController names it (the bonanza's boost me: its happy rich cards)
        HappyRichCards = Boosters,
        // the boosters tab as the bottom panel's HR power names it (HrPowerController: the special bonus's power-up).
        // value chosen: no file of the sources gives it
        PowerUp = Boosters,

        // No start tab asked for (OpenPaymentPageCommandBase's default): the page opens where it chooses.
        // value chosen: no file of the sources gives it
        Unknown = -1
    }
}
