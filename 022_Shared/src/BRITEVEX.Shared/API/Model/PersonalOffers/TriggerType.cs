namespace BRITEVEX.Shared.API.Model.PersonalOffers
{
    public enum TriggerType
    {
        Unknown = -1,
        UserClosePaymentPage = 1,
        RunOutOfMoney,
        UserLogin,
        UserCloseLevelUpDialog,
        TimeFromLogin,
        RunOutOfCoins,
        After5ThSpin,
        SpecialBonus,
        ReturnToLobby,
        BeforeTournamentEnds,
        BeforeLevelUp,

        // The special bonus's trigger as the arena's BonusController names it (after a collected mega or hourly bonus).
        QuestCompleted = SpecialBonus,

        // ArenaController's names: the arena entered from the login, and the return to it (as FaceliftArenaController
        // triggers UserLogin and ReturnToLobby there).
        FreeChipsPopup = UserLogin,
        Jackpots = ReturnToLobby,

        // The machines' BalanceCheckController: the balance below the bet but not below the minimum bet, and below the
        // minimum bet (as the play-on-low-bet service marks run-out-of-money only when the minimum bet is not covered).
        OutOfGameCoins = RunOutOfCoins,
        OutOfMinGameCoins = RunOutOfMoney
    }
}
