/*
 * Holds the object ids, state names, id patterns and counts that the minigame's scenes are looked
 * up by, grouped into intro, round and win scenes. Each name runs from scene down to child, so
 * RoundScene_SidePanel_GoalTextId is the goal_text id inside the side panel of the round scene.
 * Pattern values carry a {0} slot for string.Format, and a Count value belongs with the pattern
 * just before it.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame268
{
    public class Constants
    {
        #region Nested Classes

        #region IntroScene

        /// <summary>
        /// The intro scene's background sound is switched by the on and off state names below.
        /// </summary>
        public const string IntroScene_Path = "bonus/intro/scene.object";
        public const string IntroScene_BgSoundId = "bg_sound";
        public const string IntroScene_StartId = "start";
        public const string IntroScene_BgSound_OnState = "on";
        public const string IntroScene_BgSound_OffState = "off";

        #endregion

        #region RoundScene

        /// <summary>
        /// Several children here have their own off state with the same text; they are kept apart
        /// so each can be renamed alone.
        /// </summary>
        public const string RoundScene_Path = "bonus/round/scene.object";
        public const string RoundScene_StartSoundId = "start_sound";
        public const string RoundScene_ItemSoundId = "item_sound";
        public const string RoundScene_BgSoundId = "bg_sound";
        public const string RoundScene_SidePanelId = "side_panel";
        public const string RoundScene_InstructionAnimId = "instruction_anim";
        public const string RoundScene_ItemsId = "items";
        public const string RoundScene_TablesId = "tables";
        public const string RoundScene_BgId = "bg";
        public const string RoundScene_StartSound_PlayState = "play";
        public const string RoundScene_StartSound_OffState = "off";
        public const string RoundScene_ItemSound_WinState = "win";
        public const string RoundScene_ItemSound_OffState = "off";
        public const string RoundScene_ItemSound_MoneyState = "money";
        /// <summary>
        /// The background sound state takes a value, so string.Format with 2 gives on_2.
        /// </summary>
        public const string RoundScene_BgSound_OnStatePattern = "on_{0}";
        public const string RoundScene_BgSound_OffState = "off";
        public const string RoundScene_SidePanel_GoalTextId = "goal_text";
        public const string RoundScene_SidePanel_TotalWinTextId = "total_win_text";
        public const string RoundScene_SidePanel_GoalId = "goal";
        public const string RoundScene_SidePanel_ShiftId = "shift";
        public const string RoundScene_SidePanel_JukeboxId = "jukebox";
        public const string RoundScene_SidePanel_X3Id = "x3";
        public const string RoundScene_SidePanel_ProgressId = "progress";
        public const string RoundScene_SidePanel_Goal_GoalPointsId = "goal_points";
        /// <summary>
        /// The goal, shift, table glow and background patterns are all shift_{0}, so one shift
        /// value formatted into each gives matching state names across the scene.
        /// </summary>
        public const string RoundScene_SidePanel_Goal_ShiftStatePattern = "shift_{0}";
        public const string RoundScene_SidePanel_Shift_ShiftStatePattern = "shift_{0}";
        public const string RoundScene_SidePanel_Jukebox_DefaultState = "default";
        public const string RoundScene_SidePanel_Jukebox_BlinkState = "blink";
        public const string RoundScene_SidePanel_X3_DefaultState = "default";
        public const string RoundScene_SidePanel_X3_WinState = "win";
        public const string RoundScene_InstructionAnim_InstructionId = "instruction";
        public const string RoundScene_InstructionAnim_HideState = "hide";
        public const string RoundScene_InstructionAnim_ShowState = "show";

        /// <summary>
        /// The instruction state and its points_need children are built from patterns, and the
        /// count of 2 goes with the points_need pattern.
        /// </summary>
        public const string RoundScene_InstructionAnim_Instruction_InstructionStatePattern =
            "instruction_{0}";

        public const string RoundScene_InstructionAnim_Instruction_PointsNeeds_Pattern = "points_need{0}";
        public const int RoundScene_InstructionAnim_Instruction_PointsNeeds_Count = 2;
        public const string RoundScene_Items_Items_Pattern = "item_{0}";
        /// <summary>
        /// Twelve items, each named from item_{0} and each holding points children built from the
        /// pattern and count that follow.
        /// </summary>
        public const int RoundScene_Items_Items_Count = 12;
        public const string RoundScene_Items_Items_MoneyState = "money";
        public const string RoundScene_Items_Items_PickState = "pick";
        public const string RoundScene_Items_Items_UpState = "up";
        public const string RoundScene_Items_Items_DimmedState = "dimmed";
        public const string RoundScene_Items_Items_MoneyDimmedState = "money_dimmed";
        public const string RoundScene_Items_Items_Pointss_Pattern = "points{0}";
        public const int RoundScene_Items_Items_Pointss_Count = 2;
        public const string RoundScene_Tables_Tables_Pattern = "table_{0}";
        /// <summary>
        /// The table count matches the item count of 12.
        /// </summary>
        public const int RoundScene_Tables_Tables_Count = 12;
        public const string RoundScene_Tables_Tables_GlowId = "glow";
        public const string RoundScene_Tables_Tables_DefaultState = "default";
        public const string RoundScene_Tables_Tables_DimmedState = "dimmed";
        public const string RoundScene_Tables_Tables_Glow_ShiftStatePattern = "shift_{0}";
        public const string RoundScene_Bg_ShiftStatePattern = "shift_{0}";

        #endregion

        #region WinScene

        /// <summary>
        /// The path and the back_to_game, formula_text, total_win_text and share ids equal the
        /// literals FinishPopup in MiniGame262 uses; that class does not read these constants, so
        /// changing them here leaves it alone.
        /// </summary>
        public const string WinScene_Path = "bonus/win/scene.object";
        public const string WinScene_BackToGameId = "back_to_game";
        public const string WinScene_PagesId = "pages";
        public const string WinScene_FormulaTextId = "formula_text";
        public const string WinScene_TotalWinTextId = "total_win_text";
        public const string WinScene_ShareId = "share";
        public const string WinScene_Pages_WinState = "win";
        public const string WinScene_Pages_LoseState = "lose";

        #endregion

        #endregion
    }
}
