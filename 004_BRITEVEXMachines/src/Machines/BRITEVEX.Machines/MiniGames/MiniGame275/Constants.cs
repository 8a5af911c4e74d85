/*
 * Collects the scene paths, element ids, state names and item counts for the bonus scenes: an
 * intro popup, two rounds and a win screen.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame275
{
    public class Constants
    {
        /// <summary>
        /// Same path and "start" id as the MiniGame274 StartPopup uses.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";
        public const string IntroScene_PopupStatesId = "popup_states";
        public const string IntroScene_PopupStates_StartId = "start";
        public const string IntroScene_PopupStates_HideState = "hide";

        public const string Round0Scene_Path = "bonus/round0/scene.object";
        public const string Round0Scene_BgSoundId = "bg_sound";
        public const string Round0Scene_RootId = "root";
        public const string Round0Scene_BgSound_PlayState = "play";
        public const string Round0Scene_Root_SunState = "sun";
        public const string Round0Scene_Root_TransitionState = "transition";
        public const string Round0Scene_Root_SunStaticState = "sun_static";
        /// <summary>
        /// A format string; filled with an item index it yields an element id, for index 0 "item0".
        /// </summary>
        public const string Round0Scene_Root_Items_Pattern = "item{0}";
        /// <summary>
        /// Five matches the icon count at which HorseSelectorConverter reads a pick count.
        /// </summary>
        public const int Round0Scene_Root_Items_Count = 5;
        public const string Round0Scene_Root_Items_WinState = "win";
        public const string Round0Scene_Root_Items_UpState = "up";
        public const string Round0Scene_Root_Items_DimState = "dim";
        /// <summary>
        /// Text element inside an item's win clip, named the same in both rounds.
        /// </summary>
        public const string Round0Scene_Root_Items_WinMc_WinTxtId = "win_txt";

        public const string Round1Scene_Path = "bonus/round1/scene.object";
        public const string Round1Scene_ButtonSoundId = "button_sound";
        public const string Round1Scene_BgSoundId = "bg_sound";
        public const string Round1Scene_PicksId = "picks";
        public const string Round1Scene_TotalwinId = "totalwin";
        public const string Round1Scene_ButtonSound_DefaultState = "default";
        public const string Round1Scene_ButtonSound_WinState = "win";
        public const string Round1Scene_BgSound_DefaultState = "default";
        /// <summary>
        /// Same pattern as round 0, but over fifteen items.
        /// </summary>
        public const string Round1Scene_Items_Pattern = "item{0}";
        public const int Round1Scene_Items_Count = 15;
        public const string Round1Scene_Items_WinState = "win";
        public const string Round1Scene_Items_UpState = "up";
        public const string Round1Scene_Items_DimState = "dim";
        /// <summary>
        /// Only round 1 has a restore item state, alongside win, up and dim.
        /// </summary>
        public const string Round1Scene_Items_RestoreState = "restore";
        public const string Round1Scene_Items_WinMc_WinTxtId = "win_txt";

        /// <summary>
        /// Element ids for the win screen: formula and total texts and two further elements.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";
        public const string WinScene_FormulaTextId = "formula_text";
        public const string WinScene_TotalWinTextId = "total_win_text";
        public const string WinScene_BackToGameId = "back_to_game";
        public const string WinScene_ShareId = "share";
    }
}
