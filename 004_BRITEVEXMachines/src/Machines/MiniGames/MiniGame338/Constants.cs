/*
 * String ids and state names for objects in two scene files: the round scene, where items are
 * revealed, and the win scene, which shows the bonus, game and total win. Ids name objects inside
 * a scene, and the state constants name the animation or visual states those objects switch
 * between. Item ids are built from a numbered pattern, and a count gives how many items the round
 * scene holds.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame338
{
    public class Constants
    {
        //RoundScene
        public const string RoundScene_Path = "bonus/round/scene.object";
        public const string RoundScene_StartBonusSound_Id = "start_bonus_sound";
        public const string RoundScene_BgSound_Id = "bg_sound";
        public const string RoundScene_BgSound_On_State = "on";
        public const string RoundScene_BgSound_Off_State = "off";
        public const string RoundScene_Smoke_Id = "smoke";
        public const string RoundScene_Line_Item_Result_Id = "result";
        public const string RoundScene_Line_Item_MultiplierText_Id = "multiplier_text";
        /// <summary>
        /// This is a composite format string: formatting it with an index such as 3 gives the id
        /// "item_3".
        /// </summary>
        public const string RoundScene_Line_Items_Id_Pattern = "item_{0}";
        /// <summary>
        /// Five items, each reached through the numbered pattern above.
        /// </summary>
        public const int RoundScene_Items_Count = 5;
        public const string RoundScene_Line_Item_Dim_State = "dim";
        public const string RoundScene_Line_Item_WinPicks0_State = "win_picks_0";
        public const string RoundScene_Line_Item_DimPicks_State = "dim_picks";
        public const string RoundScene_Line_Item_Up_State = "up";
        public const string RoundScene_Line_Item_Win0_State = "win_0";
        public const string RoundScene_Line0_Id = "line_";
        public const string RoundScene_Line0_Static_State = "static";
        /// <summary>
        /// This and the "static" state are the two states named for the line object.
        /// </summary>
        public const string RoundScene_Line0_Blick_State = "blick";

        //WinScene
        public const string WinScene_Path = "bonus/win/scene.object";
        public const string WinScene_Share_Id = "share";
        public const string WinScene_BackToGame_Id = "back_to_game";
        public const string WinScene_BackToGame_Default_State = "default";
        public const string WinScene_BackToGame_Up_State = "up";
        public const string WinScene_BonusMultiplier_Id = "bonus_multiplier";
        public const string WinScene_BonusWin_Id = "bonus_win";
        public const string WinScene_GameWin_Id = "game_win";
        public const string WinScene_TotalWinText_Id = "total_win_text";
    }
}
