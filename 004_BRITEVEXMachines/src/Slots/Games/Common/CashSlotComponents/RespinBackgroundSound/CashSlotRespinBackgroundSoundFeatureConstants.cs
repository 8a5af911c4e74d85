/*
 * Ids shared by the respin background sound feature: the feature-set id, the two animation ids the
 * action source maps to its play and stop builders, and the scene node names of the spin sounds.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.RespinBackgroundSound
{
    internal class CashSlotRespinBackgroundSoundConstants
    {
        public const string RespinBackgroundSoundFeatureId = "RespinBackgroundSoundFeature";
        public const string RespinPlaySpinSoundFeatureId = "RespinPlaySpinSoundFeature";
        public const string RespinStopSpinSoundFeatureId = "RespinStopSpinSoundFeature";

        public const string SpinSoundId = "respin_reels_spin_sounds";
        public const string RespinIntensiveSpinSoundName = "respin_reels_spin_intensive";
        public const string RespinSpinSoundName = "respin_reels_spin";
    }
}
