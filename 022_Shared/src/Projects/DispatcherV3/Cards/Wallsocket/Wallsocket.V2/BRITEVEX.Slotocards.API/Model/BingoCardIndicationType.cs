/*
 * Bingo indication kinds: None is 0 and therefore the default, Pending is 1 and Collected is 2.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public enum BingoCardIndicationType
    {
        None = 0,
        Pending = 1,
        Collected = 2
    }
}
