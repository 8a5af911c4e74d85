/*
 * Buy action sources: Unknown is -1, so Client is 0 and each following member counts up by one to
 * BoostersPurchaseSuccessful at 21.
 */
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public enum BuyActionSource 
    {
        Unknown = -1,
        Client,
        OutOfMoney,
        ReplayBonus,
        UnlockMachine,
        GoldSpin,
        ReMegaSpin,
        DoubleXp,
        PoDialog,
        InApp,
        Monetization,
        BalanceLayout,
        QuickBuy,
        ClassicArena,
        PiggyBank,
        MGAP,
        TimeIsUp,
        MobileBanner,
        BuyCoinsPaymentPage,
        BuyBoostersPaymentPage,
        BoostMe,
        CollectAll,
        BoostersPurchaseSuccessful,
        /// <summary>
        /// Explicit 25 leaves 22 to 24 unused; inserting a member above shifts every implicit value
        /// after it.
        /// </summary>
        MGAPO = 25,
    }
}
