/*
 * Holds the path, child ids, state names and counts for three bonus scenes: intro, round and win.
 * Each scene has a path ending in scene.object, and the other values in its group name children
 * and states inside it. The constants ending in Pattern hold a single {0} placeholder for an
 * index. The round scene's x2, lily, item and winner groups each pair such a pattern with a Count
 * constant.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame284
{
    /// <summary>
    /// Every member is const, so its value is compiled into each assembly that reads it. Changing
    /// one means rebuilding those callers too.
    /// </summary>
    public class Constants
    {
        
        // Intro
        public const string IntroScene_Path = "bonus/intro/scene.object";
        public const string IntroScene_StartId = "start";

        // Round

        public const string RoundScene_Path = "bonus/round/scene.object";
        public const string RoundScene_PartyId = "party";
        public const string RoundScene_AllPrizesId = "all_prizes";
        public const string RoundScene_GoldenId = "golden";
        public const string RoundScene_LiliesId = "lilies";
        public const string RoundScene_ItemWinId = "item_win";
        public const string RoundScene_BgMusicId = "bg_music";

        /// <summary>
        /// Many elements repeat the literals "default" and "anim", but each has its own constant.
        /// One element's state name can be changed without affecting the others.
        /// </summary>
        public const string RoundScene_Party_DefaultState = "default";
        public const string RoundScene_Party_AnimState = "anim";
        public const string RoundScene_AllPrizes_DefaultState = "default";
        public const string RoundScene_AllPrizes_AnimState = "anim";
        /// <summary>
        /// Filling the pattern with an index gives a child id, so 3 gives "x2_3". Four of these
        /// children are declared by the count below.
        /// </summary>
        public const string RoundScene_Xs_Pattern = "x2_{0}";
        public const int RoundScene_Xs_Count = 4;
        public const string RoundScene_Xs_DefaultState = "default";
        public const string RoundScene_Xs_AnimState = "anim";
        public const string RoundScene_Lilys_Pattern = "lily_{0}";
        public const int RoundScene_Lilys_Count = 4;
        public const string RoundScene_Lilys_DefaultState = "default";
        public const string RoundScene_Lilys_AnimState = "anim";

        public const string RoundScene_Golden_DefaultState = "default";
        public const string RoundScene_Golden_DimState = "dim";
        public const string RoundScene_Golden_ShowState = "show";

        public const string RoundScene_Items_Pattern = "item_{0}";
        /// <summary>
        /// Twenty item children share this pattern, for example "item_0" for index 0. That is five
        /// times as many as the x2, lily and winner groups.
        /// </summary>
        public const int RoundScene_Items_Count = 20;

        public const string RoundScene_Items_WinMcId = "win_mc";
        public const string RoundScene_Items_DimMcId = "dim_mc";
        public const string RoundScene_Items_WinState = "win";
        public const string RoundScene_Items_UpState = "up";
        public const string RoundScene_Items_DimState = "dim";

        public const string RoundScene_Items_WinMc_WinStatePattern = "win_{0}";
        /// <summary>
        /// Equals the pattern on the line above filled with -1. The DimMc pair below repeats the
        /// same pattern and literal under separate names.
        /// </summary>
        public const string RoundScene_Items_WinMc_Win_1State = "win_-1";

        public const string RoundScene_Items_DimMc_WinStatePattern = "win_{0}";
        public const string RoundScene_Items_DimMc_Win_1State = "win_-1";

        public const string RoundScene_Winners_Pattern = "winner_{0}";
        public const int RoundScene_Winners_Count = 4;
        public const string RoundScene_Winners_ScoreId = "score";
        public const string RoundScene_Winners_TxtId = "txt";
        public const string RoundScene_Winners_ItemId = "item";
        public const string RoundScene_Winners_DefaultState = "default";
        /// <summary>
        /// Uses the same "win_{0}" form as the item win patterns. It is a separate constant, so
        /// changing it leaves those unchanged.
        /// </summary>
        public const string RoundScene_Winners_WinStatePattern = "win_{0}";

        /// <summary>
        /// Repeats the "score" literal of RoundScene_Winners_ScoreId as an independent constant.
        /// </summary>
        public const string RoundScene_Winners_Txt_ScoreId = "score";
        public const string RoundScene_Winners_Txt_DefaultState = "default";
        public const string RoundScene_Winners_Txt_StopState = "stop";

        public const string RoundScene_Winners_Item_DefaultState = "default";
        public const string RoundScene_Winners_Item_StopState = "stop";

        public const string RoundScene_Lilies_DefaultState = "default";
        public const string RoundScene_Lilies_PlayState = "play";
        public const string RoundScene_ItemWin_DefaultState = "default";
        public const string RoundScene_ItemWin_PlayState = "play";
        public const string RoundScene_BgMusic_DefaultState = "default";
        public const string RoundScene_BgMusic_PlayState = "play";

        // Win
        public const string WinScene_Path = "bonus/win/scene.object";
        /// <summary>
        /// The win scene uses only child ids and declares no state names.
        /// </summary>
        public const string WinScene_FormulaTextId = "formula_text";
        public const string WinScene_TotalWinTextId = "total_win_text";
        public const string WinScene_ShareId = "share";
        public const string WinScene_BackToGameId = "back_to_game";
    }
}
