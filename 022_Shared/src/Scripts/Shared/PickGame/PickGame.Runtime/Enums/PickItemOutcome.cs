/*
 * Result of one pick; Unknown at 0 is also the default.
 */
namespace BRITEVEX.PickGame.API.Enum
{
    public enum PickItemOutcome
    {
        Unknown,
        SessionCompleted,
        SessionContinued,
        BoardCompleted
    }
}
