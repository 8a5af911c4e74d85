/*
 * Gives the string ids used by the roaming sticky wild feature. The first four key its animation
 * sets. The rest name nodes inside the feature resource, or visual states that the action source
 * looks up and switches.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.RoamingStickyWildWithMultipliers
{
    public class RoamingStickyWildWithMultipliersConstants
    {
        public const string InitStickyWildFeatureSetId = "InitStickyWildFeatureSetId";
        public const string DisposeStickyWildFeatureSetId = "DisposeStickyWildFeatureSetId";
        public const string ShowStickyWildFeatureSetId = "ShowStickyWildFeatureSetId";
        public const string HideStickyWildFeatureSetId = "HideStickyWildFeatureSetId";

        /// <summary>
        /// Ids of render-target nodes. The action source reads the child named "render" of each
        /// one.
        /// </summary>
        public const string RtWildStaticEffectId = "RT_wild_staticEffect";
        public const string RtMultiplierEffectId = "RT_multiplierEffect";

        public const string SoundMultiplier = "sound_multiplier";

        /// <summary>
        /// States set on the per-cell wild nodes. They choose between the plain wild, the revealed
        /// multiplier and the static multiplier.
        /// </summary>
        public const string WildIconStaticAnimationEffectStateId = "wild_effect";
        public const string WildIconShowMultiplierEffectStateId = "wild_effectShowMultiplier";
        public const string WildIconStaticMultiplierEffectStateId = "wild_effectStaticMultiplier";
    }
}
