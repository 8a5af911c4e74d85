/*
 * Placement enum in which GameEntryPointBottom aliases SpecialBonus (2) and GcpStackItem aliases
 * GCP (1).
 */
namespace BRITEVEX.RewardedVideos.API
{
    public enum AdPlacement
    {
        Unknown = 0,
        GCP = 1,
        SpecialBonus = 2,
        GameEntryPointBottom = SpecialBonus,
        GcpStackItem = GCP,
    }
}
