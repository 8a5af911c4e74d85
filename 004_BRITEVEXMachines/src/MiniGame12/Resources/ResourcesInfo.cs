/*
 * Fixed resource paths, object ids, state names, name patterns and element counts for five bonus
 * scenes: an intro, three rounds and a win screen. Each scene has its own region. The three round
 * regions hold identical values except for their scene paths, so a change meant for every round
 * must be made in each. Patterns hold a {0} placeholder for an index, and the paired counts say
 * how many such names exist.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame12
{
    /// <summary>
    /// The class has only const members, and C# copies const values into each assembly that reads
    /// them, so callers in other assemblies see a change only after they are rebuilt.
    /// </summary>
    public class Constants
    {
        #region IntroScene

        /// <summary>
        /// The round and win paths use the same bonus/&lt;name&gt;/scene.object layout and differ
        /// only in the folder name.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";
        /// <summary>
        /// The intro's sound object has two named states, default and stop.
        /// </summary>
        public const string IntroScene_SoundId = "sound";
        public const string IntroScene_Sound_DefaultState = "default";
        public const string IntroScene_Sound_StopState = "stop";
        /// <summary>
        /// Intro item names come from this pattern with an index in place of {0}, for example
        /// item_2; the count below allows three names.
        /// </summary>
        public const string IntroScene_Items_Pattern = "item_{0}";
        public const int IntroScene_Items_Count = 3;

        #endregion

        #region Round0Scene

        /// <summary>
        /// Each round scene names four objects (background sound, item sound, transition and total
        /// win) and then the states for each.
        /// </summary>
        public const string Round0Scene_Path = "bonus/round0/scene.object";
        public const string Round0Scene_SoundBgId = "sound_bg";
        public const string Round0Scene_SoundItemId = "sound_item";
        public const string Round0Scene_TransitionId = "transition";
        public const string Round0Scene_TotalWinId = "total_win";
        /// <summary>
        /// The background sound states use the same strings as the intro's sound states.
        /// </summary>
        public const string Round0Scene_SoundBg_DefaultState = "default";
        public const string Round0Scene_SoundBg_StopState = "stop";
        /// <summary>
        /// Besides default, the three result states share their names with the PickDto.PickType
        /// values Win, BigWin and Lose.
        /// </summary>
        public const string Round0Scene_SoundItem_DefaultState = "default";
        public const string Round0Scene_SoundItem_WinState = "win";
        public const string Round0Scene_SoundItem_BigWinState = "big_win";
        public const string Round0Scene_SoundItem_LoseState = "lose";
        /// <summary>
        /// The transition's four state strings are the same in all three rounds.
        /// </summary>
        public const string Round0Scene_Transition_OffState = "off";
        public const string Round0Scene_Transition_OutState = "out";
        public const string Round0Scene_Transition_BlackState = "black";
        public const string Round0Scene_Transition_InState = "in";
        /// <summary>
        /// Row names are built from this pattern, for example row_0, and four rows exist.
        /// </summary>
        public const string Round0Scene_Rows_Pattern = "row_{0}";
        public const int Round0Scene_Rows_Count = 4;
        /// <summary>
        /// This pattern builds a state name applied to a row, not an object name, for example
        /// item_3 set as a row's state.
        /// </summary>
        public const string Round0Scene_Rows_ItemStatePattern = "item_{0}";
        /// <summary>
        /// This is a separate group of four item rows, named items_row_{index}, and each has
        /// default, open and show states.
        /// </summary>
        public const string Round0Scene_ItemsRows_Pattern = "items_row_{0}";
        public const int Round0Scene_ItemsRows_Count = 4;
        public const string Round0Scene_ItemsRows_DefaultState = "default";
        public const string Round0Scene_ItemsRows_OpenState = "open";
        public const string Round0Scene_ItemsRows_ShowState = "show";
        public const string Round0Scene_ItemsRows_Items_Pattern = "item_{0}";
        /// <summary>
        /// Each items row holds seven items, so four rows give 4 × 7 = 28 item objects in a round.
        /// </summary>
        public const int Round0Scene_ItemsRows_Items_Count = 7;

        /// <summary>
        /// These are per-item result states: win, big_win and lose mirror the PickType names, and
        /// up has no PickType counterpart.
        /// </summary>
        public const string Round0Scene_ItemsRows_Items_WinState = "win";
        public const string Round0Scene_ItemsRows_Items_UpState = "up";
        public const string Round0Scene_ItemsRows_Items_BigWinState = "big_win";
        public const string Round0Scene_ItemsRows_Items_LoseState = "lose";
        /// <summary>
        /// An item's dim state name is filled with an index, for example dim_1.
        /// </summary>
        public const string Round0Scene_ItemsRows_Items_DimStatePattern = "dim_{0}";
        /// <summary>
        /// Card container names inside an item have no underscore before the index, so index 1
        /// yields card_cont1; each item has two containers, and each takes an item_{0} state.
        /// </summary>
        public const string Round0Scene_ItemsRows_Items_CardConts_Pattern = "card_cont{0}";
        public const int Round0Scene_ItemsRows_Items_CardConts_Count = 2;
        public const string Round0Scene_ItemsRows_Items_CardConts_ItemStatePattern = "item_{0}";

        #endregion

        #region Round1Scene

        /// <summary>
        /// Round 1 repeats every Round 0 name and count; only the scene path differs.
        /// </summary>
        public const string Round1Scene_Path = "bonus/round1/scene.object";
        public const string Round1Scene_SoundBgId = "sound_bg";
        public const string Round1Scene_SoundItemId = "sound_item";
        public const string Round1Scene_TransitionId = "transition";
        public const string Round1Scene_TotalWinId = "total_win";
        public const string Round1Scene_SoundBg_DefaultState = "default";
        public const string Round1Scene_SoundBg_StopState = "stop";
        public const string Round1Scene_SoundItem_DefaultState = "default";
        public const string Round1Scene_SoundItem_WinState = "win";
        public const string Round1Scene_SoundItem_BigWinState = "big_win";
        public const string Round1Scene_SoundItem_LoseState = "lose";
        public const string Round1Scene_Transition_OffState = "off";
        public const string Round1Scene_Transition_OutState = "out";
        public const string Round1Scene_Transition_BlackState = "black";
        public const string Round1Scene_Transition_InState = "in";
        public const string Round1Scene_Rows_Pattern = "row_{0}";
        public const int Round1Scene_Rows_Count = 4;
        public const string Round1Scene_Rows_ItemStatePattern = "item_{0}";
        public const string Round1Scene_ItemsRows_Pattern = "items_row_{0}";
        public const int Round1Scene_ItemsRows_Count = 4;
        public const string Round1Scene_ItemsRows_DefaultState = "default";
        public const string Round1Scene_ItemsRows_OpenState = "open";
        public const string Round1Scene_ItemsRows_ShowState = "show";
        public const string Round1Scene_ItemsRows_Items_Pattern = "item_{0}";
        public const int Round1Scene_ItemsRows_Items_Count = 7;

        public const string Round1Scene_ItemsRows_Items_WinState = "win";
        public const string Round1Scene_ItemsRows_Items_UpState = "up";
        public const string Round1Scene_ItemsRows_Items_BigWinState = "big_win";
        public const string Round1Scene_ItemsRows_Items_LoseState = "lose";
        public const string Round1Scene_ItemsRows_Items_DimStatePattern = "dim_{0}";
        public const string Round1Scene_ItemsRows_Items_CardConts_Pattern = "card_cont{0}";
        public const int Round1Scene_ItemsRows_Items_CardConts_Count = 2;
        public const string Round1Scene_ItemsRows_Items_CardConts_ItemStatePattern = "item_{0}";

        #endregion

        #region Round2Scene

        /// <summary>
        /// Round 2 likewise repeats the Round 0 values apart from its scene path.
        /// </summary>
        public const string Round2Scene_Path = "bonus/round2/scene.object";
        public const string Round2Scene_SoundBgId = "sound_bg";
        public const string Round2Scene_SoundItemId = "sound_item";
        public const string Round2Scene_TransitionId = "transition";
        public const string Round2Scene_TotalWinId = "total_win";
        public const string Round2Scene_SoundBg_DefaultState = "default";
        public const string Round2Scene_SoundBg_StopState = "stop";
        public const string Round2Scene_SoundItem_DefaultState = "default";
        public const string Round2Scene_SoundItem_WinState = "win";
        public const string Round2Scene_SoundItem_BigWinState = "big_win";
        public const string Round2Scene_SoundItem_LoseState = "lose";
        public const string Round2Scene_Transition_OffState = "off";
        public const string Round2Scene_Transition_OutState = "out";
        public const string Round2Scene_Transition_BlackState = "black";
        public const string Round2Scene_Transition_InState = "in";
        public const string Round2Scene_Rows_Pattern = "row_{0}";
        public const int Round2Scene_Rows_Count = 4;
        public const string Round2Scene_Rows_ItemStatePattern = "item_{0}";
        public const string Round2Scene_ItemsRows_Pattern = "items_row_{0}";
        public const int Round2Scene_ItemsRows_Count = 4;
        public const string Round2Scene_ItemsRows_DefaultState = "default";
        public const string Round2Scene_ItemsRows_OpenState = "open";
        public const string Round2Scene_ItemsRows_ShowState = "show";
        public const string Round2Scene_ItemsRows_Items_Pattern = "item_{0}";
        public const int Round2Scene_ItemsRows_Items_Count = 7;

        public const string Round2Scene_ItemsRows_Items_WinState = "win";
        public const string Round2Scene_ItemsRows_Items_UpState = "up";
        public const string Round2Scene_ItemsRows_Items_BigWinState = "big_win";
        public const string Round2Scene_ItemsRows_Items_LoseState = "lose";
        public const string Round2Scene_ItemsRows_Items_DimStatePattern = "dim_{0}";
        public const string Round2Scene_ItemsRows_Items_CardConts_Pattern = "card_cont{0}";
        public const int Round2Scene_ItemsRows_Items_CardConts_Count = 2;
        public const string Round2Scene_ItemsRows_Items_CardConts_ItemStatePattern = "item_{0}";

        #endregion

        #region WinScene

        /// <summary>
        /// Unlike the round scenes, the win scene has no sound or transition ids.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";
        public const string WinScene_BackToGameId = "back_to_game";
        public const string WinScene_ShareId = "share";
        public const string WinScene_TotalWinTextId = "total_win_text";
        public const string WinScene_FormulaTextId = "formula_text";
        /// <summary>
        /// The pages object has only two states, win and lose, with no big_win state.
        /// </summary>
        public const string WinScene_PagesId = "pages";
        public const string WinScene_Pages_WinState = "win";
        public const string WinScene_Pages_LoseState = "lose";

        #endregion
    }
}
