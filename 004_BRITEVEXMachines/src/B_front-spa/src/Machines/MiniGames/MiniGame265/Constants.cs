/*
 * String ids and state names that address objects inside the bonus scene files: the intro, the
 * round (panda path), the scatter (lantern picks), the free-spins start popup and the win summary.
 * Each id has a prefix naming the parent object it belongs to, so the nesting of the constants
 * follows the nesting of the scene. Names ending in Pattern are composite format strings whose {0}
 * takes an index or round number. The matching Count constant bounds how many such children exist.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame265
{
    public class Constants
    {
        public const string IntroScene_Path = "bonus/intro/scene.object";
        public const string IntroScene_StartId = "start";

        public const string RoundScene_Path = "bonus/round/scene.object";
        public const string RoundScene_IntroId = "intro";
        public const string RoundScene_OutroId = "outro";
        public const string RoundScene_GameId = "game";
        public const string RoundScene_BackgroundSoundId = "background_sound";

        /// <summary>
        /// Many objects use the same "default" or "show" value, but each has its own constant, so
        /// changing one object's state name leaves the others untouched.
        /// </summary>
        public const string RoundScene_Intro_DefaultState = "default";
        public const string RoundScene_Intro_ShowState = "show";

        public const string RoundScene_Outro_DefaultState = "default";
        public const string RoundScene_Outro_ShowState = "show";

        public const string RoundScene_Game_TotalWinId = "total_win";
        public const string RoundScene_Game_TitlesId = "titles";
        public const string RoundScene_Game_BigPandaIconId = "big_panda_icon";
        public const string RoundScene_Game_BabyPandaWinId = "baby_panda_win";
        public const string RoundScene_Game_PathId = "path";

        public const string RoundScene_Game_DefaultState = "default";
        public const string RoundScene_Game_ShowState = "show";

        public const string RoundScene_Game_Titles_DefaultState = "default";
        /// <summary>
        /// Formatted with a round number to pick the title state, e.g. string.Format(pattern, 2)
        /// gives "round_2".
        /// </summary>
        public const string RoundScene_Game_Titles_RoundStatePattern = "round_{0}";

        /// <summary>
        /// Each of the 5 scrolls holds 5 items (see the Items constants below), so a full board is
        /// 5 x 5 = 25 item objects, each addressed as scroll_{n} then item_{m}.
        /// </summary>
        public const string RoundScene_Game_Scrolls_Pattern = "scroll_{0}";
        public const int RoundScene_Game_Scrolls_Count = 5;

        public const string RoundScene_Game_Scrolls_DefaultState = "default";
        public const string RoundScene_Game_Scrolls_CloseState = "close";
        public const string RoundScene_Game_Scrolls_DropDownState = "drop_down";
        public const string RoundScene_Game_Scrolls_HideState = "hide";
        public const string RoundScene_Game_Scrolls_OpenedState = "opened";

        public const string RoundScene_Game_Scrolls_Items_Pattern = "item_{0}";
        public const int RoundScene_Game_Scrolls_Items_Count = 5;

        public const string RoundScene_Game_Scrolls_Items_ScoreTxtId = "score_txt";

        /// <summary>
        /// The plain win and lose states mark the picked item; the _dim variants appear to be the
        /// same outcomes shown faded for items that were not picked.
        /// </summary>
        public const string RoundScene_Game_Scrolls_Items_WinState = "win";
        public const string RoundScene_Game_Scrolls_Items_LoseDimState = "lose_dim";
        public const string RoundScene_Game_Scrolls_Items_UpState = "up";
        public const string RoundScene_Game_Scrolls_Items_WinDimState = "win_dim";
        public const string RoundScene_Game_Scrolls_Items_LoseState = "lose";

        /// <summary>
        /// The transition and default patterns share one index, so the icon can animate into a
        /// position and then rest in the matching default state.
        /// </summary>
        public const string RoundScene_Game_BigPandaIcon_TransitionStatePattern = "transition_{0}";
        public const string RoundScene_Game_BigPandaIcon_DefaultStatePattern = "default_{0}";

        public const string RoundScene_Game_BabyPandaWin_DefaultState = "default";
        public const string RoundScene_Game_BabyPandaWin_WinState = "win";

        public const string RoundScene_Game_Path_GlowId = "glow";
        /// <summary>
        /// One icon per path step, 5 in all, each moving through the hide, fade_out, default, win,
        /// lose and reached states below.
        /// </summary>
        public const string RoundScene_Game_Path_PathIcons_Pattern = "path_icon_{0}";
        public const int RoundScene_Game_Path_PathIcons_Count = 5;

        public const string RoundScene_Game_Path_PathIcons_HideState = "hide";
        public const string RoundScene_Game_Path_PathIcons_FadeOutState = "fade_out";
        public const string RoundScene_Game_Path_PathIcons_DefaultState = "default";
        public const string RoundScene_Game_Path_PathIcons_WinState = "win";
        public const string RoundScene_Game_Path_PathIcons_LoseState = "lose";
        public const string RoundScene_Game_Path_PathIcons_ReachedState = "reached";
        public const string RoundScene_Game_Path_Glow_DefaultState = "default";
        /// <summary>
        /// Glow state chosen by index, e.g. string.Format(pattern, 3) gives "glow_3".
        /// </summary>
        public const string RoundScene_Game_Path_Glow_GlowStatePattern = "glow_{0}";

        public const string RoundScene_BackgroundSound_DefaultState = "default";
        public const string RoundScene_BackgroundSound_PlayState = "play";

        public const string ScatterScene_Path = "bonus/scatter/scene.object";
        public const string ScatterScene_SoundId = "sound";
        public const string ScatterScene_FsTxtId = "fs_txt";
        /// <summary>
        /// The same "picks_txt" value reappears inside each item's picks child; it is resolved
        /// relative to its parent, so the two do not collide.
        /// </summary>
        public const string ScatterScene_PicksTxtId = "picks_txt";
        public const string ScatterScene_LanternRenderId = "lantern_render";

        public const string ScatterScene_Sound_SoundState = "sound";
        public const string ScatterScene_Sound_StopState = "stop";

        /// <summary>
        /// Unlike the round patterns there is no underscore, so index 7 formats to "item7"; 12
        /// lanterns exist on the board.
        /// </summary>
        public const string ScatterScene_Items_Pattern = "item{0}";
        public const int ScatterScene_Items_Count = 12;

        public const string ScatterScene_Items_ResultMcId = "result_mc";
        public const string ScatterScene_Items_PicksId = "picks";

        /// <summary>
        /// The win and dim states are split by reward kind (extra picks or free spins), so the
        /// state chosen for an item must match its lantern type.
        /// </summary>
        public const string ScatterScene_Items_WinPicksState = "win_picks";
        public const string ScatterScene_Items_WinFsState = "win_fs";
        public const string ScatterScene_Items_DimPicksState = "dim_picks";
        public const string ScatterScene_Items_DimFsState = "dim_fs";
        public const string ScatterScene_Items_UpState = "up";

        public const string ScatterScene_Items_ResultMc_WinTxtId = "win_txt";

        public const string ScatterScene_Items_Picks_PicksTxtId = "picks_txt";

        public const string StartFreespinsScene_Path = "bonus/start_freespins/scene.object";
        public const string StartFreespinsScene_FreespinTextId = "freespin_text";
        public const string StartFreespinsScene_StartId = "start";

        public const string WinScene_Path = "bonus/win/scene.object";
        public const string WinScene_FormulaTextId = "formula_text";
        public const string WinScene_TotalWinTextId = "total_win_text";
        public const string WinScene_ShareId = "share";
        public const string WinScene_BackToGameId = "back_to_game";
        public const string WinScene_PagesId = "pages";

        /// <summary>
        /// The win summary flips its pages to either the win or the lose state.
        /// </summary>
        public const string WinScene_Pages_WinState = "win";
        public const string WinScene_Pages_LoseState = "lose";
    }
}
