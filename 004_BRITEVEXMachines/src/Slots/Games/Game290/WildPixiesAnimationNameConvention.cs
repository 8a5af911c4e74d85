/*
 * Adds line state naming to the base animation name convention.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game290 {
    internal class WildPixiesAnimationNameConvention : AnimationNameConvention {
        public WildPixiesAnimationNameConvention(int[] anticipationIcons)
            : base(anticipationIcons) {
        }

        /// <summary>
        /// Builds the state name from the position, so 3 gives "line_3".
        /// </summary>
        public virtual FastString GetLineStateName(int iconPosition) {
            return FastString.Make("line_" + iconPosition);
        }
    }
}
