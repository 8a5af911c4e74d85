/*
 * Why moves were granted; Unknown is the zero default.
 */
namespace BRITEVEX.BoardGame.API.Enum
{
    public enum MovesReceivedSourceType
    {
        Unknown = 0,
        GoalAchieved = 1,
        Compensation = 2
    }
}
