namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Builders
{
    /// <summary>
    /// How many actions the animation builders of the slot's runtime points start with (the capacity handed to
    /// SeriesActionBuilder/ParallelActionBuilder.CreateActionBuilder(count)).
    /// </summary>
    public static class GameStatistics
    {
        public static class AnimationRuntime
        {
            public static class Points
            {
                /// <summary>The jackpot step and the feature step before the win lines (value chosen: no file of the first commit gives it).</summary>
                public const int UpdateInnerCounters = 2;
            }
        }
    }
}
