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
    }
}
