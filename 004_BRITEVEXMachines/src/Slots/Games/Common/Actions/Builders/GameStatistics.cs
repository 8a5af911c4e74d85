namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Builders
{
    public static class GameStatistics
    {
        public static class AnimationRuntime
        {
            public static class Points
            {
                // value chosen: no file of the sources gives it
                public const int UpdateInnerCounters = 2;
            }
        }
    }
}
