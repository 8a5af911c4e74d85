/*
 * Board progress states, numbered implicitly after Unknown at zero.
 */
namespace BRITEVEX.BoardGame.API.Enum
{
    public enum BoardInfoState
    {
        Unknown = 0,
        Active,
        ToUnlock,
        Completed,
        Locked
    }
}
