/*
 * Ids and timings for the blast icon feature: the feature id, a frame state, a popup resource
 * path, control and holder ids, a win-state pattern, a lightning state and three delays.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BlastIconFeature
{
    public static class BlastIconFeatureConstants
    {
        public const string FeatureId = "BlastIconFeature";
        
        public const string ShowFrameState = "show_frame";
        
        public const string BlastIconResourcePath = "slot/popups/blastIcons/scene.object";
        
        public const string BlastAnticipationControlId = "blast_anticipation";
        public const string BlastLightningControlId = "lightning";
        public const string BlastShadowControlId = "bg_shadow";
        public const string BlastShadowHolderId = "shadow_holder";
        /// <summary>
        /// Takes one argument. For example, 4 gives "blast_icon_4".
        /// </summary>
        public const string BlastWinPattern = "blast_icon_{0}";
        
        public const string LightningBlastStateId = "blue";

        public const int SynchronizeDelay = 500;
        public const int AnticipationReelDelay = 1200;
        public const int FlyWinDelay = 350;
    }
}
