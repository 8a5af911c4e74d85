/*
 * Enumerates challenge states; NotFound is pinned to 0, so it is the default.
 */
namespace BRITEVEX.TimeChallenges.API.Model
{
    public enum TimeChallengeStatus
    {
        NotFound = 0,
        Blocked,
        Ready,
        Progress,
        Finished,
        Failed,
        Expired,
        CollectReward
    }
}
