/*
 * Mission statuses; Unknown is 0, so it is the default value.
 */
namespace BRITEVEX.Adventures.API.Dto
{
    public enum MissionStatus
    {
        Unknown,
        InProgress,
        Completed
    }
}
