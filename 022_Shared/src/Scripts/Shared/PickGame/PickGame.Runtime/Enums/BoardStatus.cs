/*
 * Board states; Unknown is 0, which is the default for an unset value.
 */
namespace BRITEVEX.PickGame.API.Enum
{
    public enum BoardStatus
    {
        Unknown,
        Active,
        Inactive
    }
}
