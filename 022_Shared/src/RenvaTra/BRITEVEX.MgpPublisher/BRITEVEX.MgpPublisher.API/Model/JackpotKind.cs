namespace BRITEVEX.Jackpot.API.Model
{
    public enum JackpotKind
    {
        Compact = 1, // value chosen: no file of the sources gives it

        Super = 2,

        CashLink = 3,
        // the name another version gives the cash link jackpot (JackpotMinigameComponent)
        JackpotCashLink = CashLink,
        Linked = 4 // value chosen: no file of the sources gives it
    }
}
