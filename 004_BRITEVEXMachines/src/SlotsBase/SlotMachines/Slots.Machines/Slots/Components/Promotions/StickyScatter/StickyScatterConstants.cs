/*
 * Holds icon id offsets, a delay divider and the event ids shared by the sticky scatter promotion
 * code.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyScatter
{
    public static class StickyScatterConstants
    {
        public const int IconsPerSpinnedReel = 2;
        public const int FakeWildIdShift = 2;
        public const int TransformIconIdShift = 1;
        /// <summary>
        /// The transform animation length is divided by this to get the delay before the cell's
        /// icon is switched.
        /// </summary>
        public const int ChangeIconDelayDivider = 2;
        public const string PromoAnimStartEventId = "sticky_scatter_transform_start";
        public const string PromoAnimEndEventId = "sticky_scatter_transform_end";

        public static readonly List<int> ReelsIndexesToInjectTo = new List<int> { 1, 2, 3 };
    }
}
