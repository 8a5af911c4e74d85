/*
 * Bingo card state. Pending is 0, so it is the default value.
 */
namespace BRITEVEX.SlotoCardsBingo.API.Model
{
    public enum BingoCardStatus
    {
        Pending,
        Collected
    }
}
