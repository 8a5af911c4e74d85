/*
 * Personal offer trigger kinds: Unknown is -1, the rest run from 1 to 11, and the last five
 * members alias earlier ones.
 */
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
        /// <summary>
        /// QuestCompleted equals SpecialBonus, 8.
        /// </summary>
        QuestCompleted = SpecialBonus,
        FreeChipsPopup = UserLogin,
        Jackpots = ReturnToLobby,
        OutOfGameCoins = RunOutOfCoins,
        OutOfMinGameCoins = RunOutOfMoney
    }
}
