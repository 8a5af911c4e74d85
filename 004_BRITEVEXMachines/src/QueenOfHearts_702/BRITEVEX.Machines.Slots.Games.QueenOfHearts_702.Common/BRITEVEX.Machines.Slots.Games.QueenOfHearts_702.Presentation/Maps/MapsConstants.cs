/*
 * Holds the string ids, scene paths, format templates and timing values shared by the map classes.
 * These cover the feature and animation ids looked up in feature data, node ids searched in the
 * scene, and event ids matched by MapsComponent.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Maps
{
    public static class MapsConstants
    {
        /// <summary>
        /// Serves both as the feature set's Id and as the key for animations in feature data.
        /// </summary>
        public const string MapsFeatureId = "MapsFeature";

        public const string PrepareOldMapId = "Prepare old map";
        public const string DisableButtonId = "Disable button";
        public const string EnableButtonId = "Enable button";
        public const string ShowWithAutoCloseId = "Show with auto close";

        /// <summary>
        /// Back image of Map
        /// </summary>
        public const string MapsHolderBgId = "maps_holder_bg";

        /// <summary>
        /// Front Image of Map
        /// </summary>
        public const string MapsHolderContentId = "maps_holder_content";

        public const string ShowMapSoundId = "sound_open_map";
        public const string HideMapSoundId = "sound_close_map";

        public const string MapTipsResourcePath = "slot/popups/Map/Dialogs/scene.object";
        public const string MapResourcePath = "slot/popups/bonusMaps/scene.object";
        /// <summary>
        /// Filled with a map index by string.Format; index 2 gives
        /// "slot/popups/Map_2/scene.object".
        /// </summary>
        public const string MapResourcePathTemplate = "slot/popups/Map_{0}/scene.object";
        public const string FinalPrizeTemplate = "final_prize_{0}";

        /// <summary>
        /// Id of the checkbox whose checked state decides whether a back-to-game click dispatches a
        /// share request.
        /// </summary>
        public const string ShareId = "share";
        public const string BackToGameButtonId = "btn_backToGame";

        public const string RoundState = "round";
        public const string DialogFinalState = "dialog_final";

        /// <summary>
        /// Dialog Container
        /// </summary>
        public const string HolderId = "holder";

        public const string BonusDialog = "bonus_dialog";

        public const string PointTemplate = "point_{0}";
        public const string ProgressId = "progress";

        public const string AnimTemplate = "anim_{0}";

        public const string ShowTemplate = "show_{0}";

        public const string SoundFinalPrizeId = "sound_final_prize";

        public const string FinalTwinkState = "final_twink";

        /// <summary>
        /// Event ids compared in MapsComponent.HandleEvent; each arms one reaction there.
        /// </summary>
        public const string LoadEvent = "map_load";
        public const string UnloadEvent = "unload";
        public const string WaitBackButtonEvent = "wait back btn";
        public const string WaitInfoButtonEvent = "wait info btn";
        public const string WaitTouchAnywhereEvent = "wait touch";

        /// <summary>
        /// Plain integers with no unit stated here; MapsContext takes four values with the same
        /// names.
        /// </summary>
        public const int DelayBeforePotTwink = 700;

        public const int DelayBeforeAutoClose = 1000;

        public const int DelayBeforeDialog = 800;

        public const int DelayAfterDialog = 400;

        /// <summary>
        /// Four entries, read by position; the first three are equal.
        /// </summary>
        public static readonly string[] DialogStates = { "dialog_0", "dialog_0", "dialog_0", "dialog_1" };
    }
}
