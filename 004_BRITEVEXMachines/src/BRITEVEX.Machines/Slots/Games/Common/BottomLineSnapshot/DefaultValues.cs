/*
 * Defaults for the bottom line snapshot: an offset ratio of 0.6, which lies inside the 0.3 to 0.8
 * bounds, two system update order values, and an empty draw id of -1.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.BottomLineSnapshot
{
    public static class DefaultValues
    {
        public const double DefaultOffsetRatio = 0.6;
        public const double MinOffsetRatio = 0.3;
        public const double MaxOffsetRatio = 0.8;

        /// <summary>
        /// The calculation order (710) is lower than the render order (910).
        /// </summary>
        public const int CalculateSystemUpdateOrder = 710;
        public const int RenderSystemUpdateOrder = 910;

        public const int EmptyDrawId = -1;
    }
}
