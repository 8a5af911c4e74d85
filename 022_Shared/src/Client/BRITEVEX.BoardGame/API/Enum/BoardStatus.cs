/*
 * Board status where Nothing is zero and so the default.
 */
namespace BRITEVEX.BoardGame.API.Enum
{
    public enum BoardStatus
    {
        Nothing,
        BossFight
    }
}
