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

        // The newer reminder API's sharing, lotto, SlotoCards, mystery gift and mega bonus triggers, as RegistrationReminderPopupFactory
        // names them (each picks its popup there); values chosen: no file of the sources gives them for this enum.
        ShareGift = 6,
        PromotionSharing = 7,
        LottoBonus = 8,
        SlotoCards = 9,
        MysteryGift = 10,
        MegaBonus = 11,

        // The level-up popup's name for LevelUp.
        AfterLevelUp = LevelUp,

        // The end-of-freespins popup's name for FinishFreeSpins (it reports "finish-free-spins").
        FeatureWithRestrictions = FinishFreeSpins,
        // ArenaController's name for the return from a machine (it reports "back-to-lobby").
        Game = BackToLobbyFromMachine,
    }
}
