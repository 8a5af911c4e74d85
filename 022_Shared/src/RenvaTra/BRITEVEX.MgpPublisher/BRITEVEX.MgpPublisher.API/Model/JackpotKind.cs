namespace BRITEVEX.Jackpot.API.Model
{
    public enum JackpotKind
    {
        Super = 2,

        CashLink = 3
    }
}
