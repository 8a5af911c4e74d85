namespace BRITEVEX.RewardedVideos.API
{
    public enum AdPlacement
    {
        Unknown = 0,
        GCP = 1,
        SpecialBonus = 2,
        // The special bonus's entry point on the bottom panel, as the arena's RewardedVideosSpecialBonusController names it.
        GameEntryPointBottom = SpecialBonus,
        // The gift collect popup's stack item, as the arena's RewardedVideosGiftIconController names the GCP placement.
        GcpStackItem = GCP,
    }
}
