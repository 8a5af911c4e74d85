/*
 * Registration reminder triggers: implicit 0 to 5 from BackToLobbyFromMachine to
 * UserPurchaseCoins, explicit 6 to 11, and three aliases reusing 4, 2 and 0.
 */
namespace BRITEVEX.Shared.RegistrationReminders
{
    public enum RegistrationReminderTriggers
    {
        BackToLobbyFromMachine,

        FinishBonusGame,

        FinishFreeSpins,

        FiveInRow,

        LevelUp,

        UserPurchaseCoins,

        // values chosen
        ShareGift = 6,
        PromotionSharing = 7,
        LottoBonus = 8,
        SlotoCards = 9,
        MysteryGift = 10,
        MegaBonus = 11,
        AfterLevelUp = LevelUp,
        FeatureWithRestrictions = FinishFreeSpins,
        Game = BackToLobbyFromMachine,
    }
}
