/*
 * Holds the fixed strings and counts that tie this mini game's code to its scene assets. These
 * include a file path for each of the intro, round and win scenes, the ids of objects inside those
 * scenes, and the names of animation states those objects can be set to. It also holds format
 * patterns paired with counts for numbered sibling objects. All values are C# compile-time
 * constants, which are copied into every assembly that references them, so an edit here means
 * rebuilding those callers and keeping the scene files in step.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame314
{
    public class Constants
    {
        /// <summary>
        /// Each *_Path value is a relative scene file location, and the Id constants that follow
        /// name objects expected inside that scene, so renaming an object in the asset means
        /// changing the matching string here.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";
        public const string IntroScene_StartId = "start";

        //--RoundScene
        public const string RoundScene_Path = "bonus/round/scene.object";
        public const string RoundScene_SoundWinningId = "sound_winning";
        public const string RoundScene_FlyFailId = "fly_fail";
        public const string RoundScene_FlyStarId = "fly_star";
        public const string RoundScene_VideoLoseAutoId = "video_lose_auto";
        public const string RoundScene_VideoLoseId = "video_lose";
        public const string RoundScene_VideoBigWinId = "video_big_win";
        public const string RoundScene_VideoWinId = "video_win";
        /// <summary>
        /// The value is the literal id text, so it keeps this spelling unless the scene object is
        /// renamed too.
        /// </summary>
        public const string RoundScene_IntructionId = "intruction";
        public const string RoundScene_ManId = "man";
        public const string RoundScene_ItemsContId = "items_cont";
        public const string RoundScene_UiHideId = "ui_hide";
        public const string RoundScene_FailsId = "fails";
        public const string RoundScene_TotalWinContId = "total_win_cont";
        public const string RoundScene_TotalWinCollapseId = "total_win_collapse";
        public const string RoundScene_GirlId = "girl";

        //--RoundScene--
        public const string RoundScene_SoundBgs_Pattern = "sound_bg_{0}";
        public const int RoundScene_SoundBgs_Count = 2;
        /// <summary>
        /// Many objects share state names such as default and show, so a state name only has
        /// meaning together with the object id it is applied to.
        /// </summary>
        public const string RoundScene_FlyFail_DefaultState = "default";
        public const string RoundScene_FlyFail_ShowState = "show";
        public const string RoundScene_FlyStar_DefaultState = "default";
        public const string RoundScene_FlyStar_ShowState = "show";
        public const string RoundScene_VideoLoseAuto_DefaultState = "default";
        public const string RoundScene_VideoLoseAuto_LoseAutoState = "lose_auto";
        public const string RoundScene_VideoLose_DefaultState = "default";
        public const string RoundScene_VideoLose_FailState = "fail";
        public const string RoundScene_VideoLose_LoseState = "lose";
        public const string RoundScene_VideoBigWin_DefaultState = "default";
        public const string RoundScene_VideoBigWin_BigWinState = "big_win";
        public const string RoundScene_VideoWin_DefaultState = "default";
        public const string RoundScene_VideoWin_ShowState = "show";
        public const string RoundScene_Intruction_DefaultState = "default";
        public const string RoundScene_Intruction_RestoreState = "restore";
        public const string RoundScene_Intruction_AppearState = "appear";
        public const string RoundScene_Intruction_DisappearState = "disappear";
        public const string RoundScene_Intruction_FadeOutState = "fade_out";
        public const string RoundScene_Man_DefaultState = "default";
        public const string RoundScene_Man_StaticState = "static";
        public const string RoundScene_Man_SleepState = "sleep";
        public const string RoundScene_Man_WakeUpState = "wake_up";
        /// <summary>
        /// Constants with the ItemsCont_ prefix belong with the items_cont id declared above, and
        /// man_drink has its own states, separate from the numbered items.
        /// </summary>
        public const string RoundScene_ItemsCont_ManDrinkId = "man_drink";
        public const string RoundScene_ItemsCont_ManDrink_DefaultState = "default";
        public const string RoundScene_ItemsCont_ManDrink_ShowLoseState = "show_lose";
        public const string RoundScene_ItemsCont_ManDrink_ShowWinState = "show_win";
        public const string RoundScene_ItemsCont_Items_Pattern = "item_{0}";
        /// <summary>
        /// This count is 16, the same as the man placeholder count below, so a loop over items and
        /// one over placeholders cover the same number of indices.
        /// </summary>
        public const int RoundScene_ItemsCont_Items_Count = 16;
        public const string RoundScene_ItemsCont_Items_WinAutoState = "win_auto";
        public const string RoundScene_ItemsCont_Items_BigWinRestoreState = "big_win_restore";
        public const string RoundScene_ItemsCont_Items_DefaultState = "default";
        public const string RoundScene_ItemsCont_Items_WinState = "win";
        public const string RoundScene_ItemsCont_Items_BigWinState = "big_win";
        public const string RoundScene_ItemsCont_Items_UpState = "up";
        public const string RoundScene_ItemsCont_Items_LoseRestoreState = "lose_restore";
        public const string RoundScene_ItemsCont_Items_DimBigWinState = "dim_big_win";
        public const string RoundScene_ItemsCont_Items_LoseAutoState = "lose_auto";
        public const string RoundScene_ItemsCont_Items_LoseState = "lose";
        public const string RoundScene_ItemsCont_Items_WinRestoreState = "win_restore";
        public const string RoundScene_ItemsCont_Items_DimLoseState = "dim_lose";
        public const string RoundScene_ItemsCont_Items_DimWinState = "dim_win";
        /// <summary>
        /// Unlike the other patterns, this one has no underscore before the slot, so index 1
        /// formats to score1 rather than score_1.
        /// </summary>
        public const string RoundScene_ItemsCont_Items_Scores_Pattern = "score{0}";
        public const int RoundScene_ItemsCont_Items_Scores_Count = 2;
        public const string RoundScene_ItemsCont_ManPlaceholders_Pattern = "man_placeholder_{0}";
        public const int RoundScene_ItemsCont_ManPlaceholders_Count = 16;
        public const string RoundScene_UiHide_DefaultState = "default";
        public const string RoundScene_UiHide_EnableState = "enable";
        public const string RoundScene_UiHide_DisableState = "disable";
        /// <summary>
        /// The fail state pattern and the fail object pattern below hold the same text, fail_{0}.
        /// The first names a state on the fails object, while the second names its numbered
        /// children, of which there are 3.
        /// </summary>
        public const string RoundScene_Fails_FailRestoreStatePattern = "fail_restore_{0}";
        public const string RoundScene_Fails_DefaultState = "default";
        public const string RoundScene_Fails_FailStatePattern = "fail_{0}";
        public const string RoundScene_Fails_Fails_Pattern = "fail_{0}";
        public const int RoundScene_Fails_Fails_Count = 3;
        public const string RoundScene_TotalWinCont_TotalWinId = "total_win";
        public const string RoundScene_TotalWinCollapse_DefaultState = "default";
        public const string RoundScene_TotalWinCollapse_ShowState = "show";
        public const string RoundScene_Girl_DefaultState = "default";
        public const string RoundScene_Girl_WinState = "win";
        public const string RoundScene_Girl_DisRestoreState = "dis_restore";
        public const string RoundScene_Girl_DisOutState = "dis_out";
        public const string RoundScene_Girl_DisInState = "dis_in";
        public const string RoundScene_Girl_BigWinState = "big_win";
        public const string RoundScene_Girl_LoseState = "lose";
        public const string RoundScene_Girl_LoseDisState = "lose_dis";

        /// <summary>
        /// The win scene constants pair its path with four object ids, and no state names are
        /// defined for that scene here.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";
        public const string WinScene_BackToGameId = "back_to_game";
        public const string WinScene_TotalWinTextId = "total_win_text";
        public const string WinScene_FormulaTextId = "formula_text";
        public const string WinScene_ShareId = "share";
    }
}
