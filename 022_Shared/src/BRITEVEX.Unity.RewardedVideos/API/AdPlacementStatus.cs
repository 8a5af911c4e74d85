/*
 * Status enum numbered 0 to 4, with Unknown as the zero default.
 */
namespace BRITEVEX.RewardedVideos.API
{
    public enum AdPlacementStatus
    {
        Unknown = 0,
        Active = 1,
        Cooldown = 2,
        DailyCapReached = 3,
        Viewing = 4,
    }
}
