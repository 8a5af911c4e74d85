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

        // The level-up popup's name for LevelUp.
        AfterLevelUp = LevelUp,

        // The end-of-freespins popup's name for FinishFreeSpins (it reports "finish-free-spins").
        FeatureWithRestrictions = FinishFreeSpins,
        // ArenaController's name for the return from a machine (it reports "back-to-lobby").
        Game = BackToLobbyFromMachine,
    }
}
