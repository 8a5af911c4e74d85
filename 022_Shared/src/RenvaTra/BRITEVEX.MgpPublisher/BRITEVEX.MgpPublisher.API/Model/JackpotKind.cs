/*
 * Values run from 1 to 4, so a default of 0 matches none; JackpotCashLink aliases CashLink.
 */
namespace BRITEVEX.Jackpot.API.Model
{
    public enum JackpotKind
    {
        Compact = 1, // value chosen

        Super = 2,

        CashLink = 3,
        JackpotCashLink = CashLink,
        Linked = 4 // value chosen
    }
}
