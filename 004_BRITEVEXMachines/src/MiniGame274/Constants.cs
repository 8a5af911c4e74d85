/*
 * Holds the scene paths, node ids, state names and name patterns for the intro, round and win
 * scenes as compile-time constants. Names read as Scene_Node_Kind, so a constant's prefix tells
 * which scene and node its value belongs to. Patterns carry a {0} placeholder to be filled with a
 * number. Each node-name pattern is paired with a _Count value.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame274
{
    /// <summary>
    /// Класс констант
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Scene paths are relative resource paths ending in scene.object, in the same form as the
        /// panel scene path used elsewhere.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";
        public const string IntroScene_StartId = "start";
        public const string RoundScene_Path = "bonus/round/scene.object";
        public const string RoundScene_SoundBgId = "sound_bg";
        public const string RoundScene_SoundItemId = "sound_item";
        public const string RoundScene_FlyAquariumId = "fly_aquarium";
        public const string RoundScene_FlyFishId = "fly_fish";
        public const string RoundScene_ItemsContId = "items_cont";
        public const string RoundScene_FishContId = "fish_cont";
        public const string RoundScene_AquariumContId = "aquarium_cont";
        public const string RoundScene_SoundBg_PlayState = "play";
        public const string RoundScene_SoundBg_StopState = "stop";
        public const string RoundScene_SoundItem_WinState = "win";
        /// <summary>
        /// State patterns take a value in {0}; for example, item_lose_{0} formatted with 2 gives
        /// item_lose_2. The valid values depend on the states the scene defines.
        /// </summary>
        public const string RoundScene_SoundItem_ItemLoseStatePattern = "item_lose_{0}";
        public const string RoundScene_SoundItem_ItemBigWinStatePattern = "item_big_win_{0}";
        public const string RoundScene_SoundItem_DefaultState = "default";
        public const string RoundScene_FlyAquarium_DefaultState = "default";
        public const string RoundScene_FlyAquarium_ShowState = "show";
        public const string RoundScene_FlyFish_DefaultState = "default";
        public const string RoundScene_FlyFish_ShowState = "show";
        /// <summary>
        /// Item node name pattern paired with the count of 20 below; formatting it with 7 gives
        /// item_7.
        /// </summary>
        public const string RoundScene_ItemsCont_Items_Pattern = "item_{0}";
        public const int RoundScene_ItemsCont_Items_Count = 20;
        /// <summary>
        /// Item states come in plain, dim_ and _restore forms for win, lose and big_win. Renaming
        /// one of them means the scene's state names have to change with it.
        /// </summary>
        public const string RoundScene_ItemsCont_Items_BigWinRestoreState = "big_win_restore";
        public const string RoundScene_ItemsCont_Items_WinState = "win";
        public const string RoundScene_ItemsCont_Items_UpState = "up";
        public const string RoundScene_ItemsCont_Items_LoseRestoreState = "lose_restore";
        public const string RoundScene_ItemsCont_Items_DimBigWinState = "dim_big_win";
        public const string RoundScene_ItemsCont_Items_BigWinState = "big_win";
        public const string RoundScene_ItemsCont_Items_LoseState = "lose";
        public const string RoundScene_ItemsCont_Items_WinRestoreState = "win_restore";
        public const string RoundScene_ItemsCont_Items_DimLoseState = "dim_lose";
        public const string RoundScene_ItemsCont_Items_DimWinState = "dim_win";
        /// <summary>
        /// Pattern for the score nodes inside an item, paired with a count of 2.
        /// </summary>
        public const string RoundScene_ItemsCont_Items_Scores_Pattern = "score{0}";
        public const int RoundScene_ItemsCont_Items_Scores_Count = 2;
        /// <summary>
        /// WinStatePattern formats to names such as win_2, which share the win_N prefix with the
        /// fixed static and restore states listed here.
        /// </summary>
        public const string RoundScene_FishCont_Win2StaticState = "win_2_static";
        public const string RoundScene_FishCont_Win2RestoreState = "win_2_restore";
        public const string RoundScene_FishCont_DefaultState = "default";
        public const string RoundScene_FishCont_Win3FlyState = "win_3_fly";
        public const string RoundScene_FishCont_WinStatePattern = "win_{0}";
        public const string RoundScene_FishCont_Win1RestoreState = "win_1_restore";
        public const string RoundScene_FishCont_Fishs_Pattern = "fish_{0}";
        public const int RoundScene_FishCont_Fishs_Count = 3;
        /// <summary>
        /// LoseStatePattern formats to names such as lose_2, which sit beside the fixed
        /// lose_1_restore, lose_2_restore and lose_2_static states.
        /// </summary>
        public const string RoundScene_AquariumCont_LoseStatePattern = "lose_{0}";
        public const string RoundScene_AquariumCont_DefaultState = "default";
        public const string RoundScene_AquariumCont_Lose2RestoreState = "lose_2_restore";
        public const string RoundScene_AquariumCont_Lose1RestoreState = "lose_1_restore";
        public const string RoundScene_AquariumCont_Lose2StaticState = "lose_2_static";
        public const string RoundScene_AquariumCont_Aquas_Pattern = "aqua_{0}";
        public const int RoundScene_AquariumCont_Aquas_Count = 3;
        /// <summary>
        /// Total-win text nodes on the round scene, named total_win0 and so on, two of them.
        /// </summary>
        public const string RoundScene_TotalWins_Pattern = "total_win{0}";
        public const int RoundScene_TotalWins_Count = 2;
        /// <summary>
        /// Win scene ids: the pages node switches between the win and lose states and holds the
        /// total text and two formula texts.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";
        public const string WinScene_BackToGameId = "back_to_game";
        public const string WinScene_ShareId = "share";
        public const string WinScene_PagesId = "pages";
        public const string WinScene_Pages_TotalWinTextId = "total_win_text";
        public const string WinScene_Pages_WinState = "win";
        public const string WinScene_Pages_LoseState = "lose";
        public const string WinScene_Pages_FormulaTexts_Pattern = "formula_text{0}";
        public const int WinScene_Pages_FormulaTexts_Count = 2;
    }
}
