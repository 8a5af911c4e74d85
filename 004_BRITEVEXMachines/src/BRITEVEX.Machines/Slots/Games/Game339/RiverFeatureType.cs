namespace BRITEVEX.Machines.Slots.Games.Game339
{
    /// <summary>
    /// The feature RiverFeatureSwitcherComponent picks for a spin (its FeatureType), which RiverActionPlanBuilder
    /// plays before the win lines: the values are RiverCommon's surprise types the switcher sets.
    /// </summary>
    public enum RiverFeatureType
    {
        // No feature: the win lines only.
        ReguralFeature = RiverCommon.SurpriseTypeNothing,
        // The brilliant: the scatter pay flies its coins to the win field (RiverBoatScatterPayComponent).
        ScatterFinalCollect = RiverCommon.SurpriseTypeBrilliant,
        RandomWild = RiverCommon.SurpriseTypeRandomWild,
        RandomMultiplier = RiverCommon.SurpriseTypeMultiplier
    }
}
