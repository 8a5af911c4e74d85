/*
 * Default settings for the game-field transition feature; all are public fields that can be set
 * before the config is handed to the feature set.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.GameFieldsTranstition {
    public class GameFieldTransitionInitialConfig {
        public int GameFieldsProgressiveId;
        public string TransitionWindowResourcePath = "slot/popups/reelsTransition/scene.object";
        /// <summary>
        /// Seeds key 0 of the progress-to-fields map, so these fields apply before any checkpoint
        /// is reached.
        /// </summary>
        public int[] InitialFreeSpinReels = new int[] { 1, 2 };
        public int[] RegularSpinReels = new int[1];
        public string FeaturesHolderId = "holder_feature";
        public string Reels = "reels";
        public string TxtRules = "txt_rules";
        public int MaxFieldsNumber = 4;
        public int MaxCollectibleProgressValue = 28;
        public int DelayBeforeReelStart = 500;
        public string ProcessMultiEngine = "ProcessMultiEngineNext";
        public string GameFieldPattern = "gamefield{0}";
    }
}
