/*
 * Holds the fixed strings and counts that name this bonus game's scene files, the element ids
 * inside each scene and the animation states those elements can be switched to. Values containing
 * {0} or {1} are composite-format patterns. Plain ids and states are used as written. The groups
 * follow the scenes: intro, round 0, the blue rounds 1 and 2, and the win scene. The same id text,
 * such as bg_sound, arrows or txt, recurs in several groups. Each copy belongs to its own scene.
 * The two player-type strings are the values both converters assign to PlayerType.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame32
{
  /// <summary>
  /// Every member is a public const, so its value is compiled into any code that reads it, and
  /// callers in other assemblies keep the old value until they are rebuilt.
  /// </summary>
  public class Constants
  {
    /// <summary>
    /// Takes four arguments in order; for example 10, 2, 3 and 60 give "10 x 2 x 3 = 60".
    /// </summary>
    public const string FinishPopup_FormulaWithMultiplier_Pattern = "{0} x {1} x {2} = {3}";
    /// <summary>
    /// The two placeholders are joined with no separator, so "blue" and 2 give
    /// "bonus/round1/blue2.object".
    /// </summary>
    public const string SubRounds_Scene_Path_Pattern = "bonus/round1/{0}{1}.object";

    /// <summary>
    /// Assigned by both converters: red when the room number or selection is 0, blue for any other
    /// value.
    /// </summary>
    public const string PlayerType_Red_Cat = "red";
    public const string PlayerType_Blue_Dog = "blue";

    #region Intro scene

    public const string IntroScene_Path = "bonus/intro/scene.object";
    public const string IntroScene_BgSound_Id = "bg_sound";

    public const string IntroScene_BgSound_On_State = "on";
    public const string IntroScene_BgSound_Off_State = "off";

    public const string IntroScene_Arrows_Id = "arrows";

    public const string IntroScene_Item_ResultWin_Id = "result_win";

    public const string IntroScene_Item_ResultDim_Id = "result_dim";

    /// <summary>
    /// Formatting with 1 gives "item1"; IntroScene_Items_Count below states how many such items the
    /// intro has.
    /// </summary>
    public const string IntroScene_Items_Id_Pattern = "item{0}";
    public const int IntroScene_Items_Count = 2;

    public const string IntroScene_Item_Win_State = "win";
    public const string IntroScene_Item_Up_State = "up";
    public const string IntroScene_Item_Dim_State = "dim";

    #endregion

    #region Round0 scene

    public const string Round0Scene_Path = "bonus/round0/scene.object";

    public const string Round0Scene_BgSound_Id = "bg_sound";
    public const string Round0Scene_BgSound_Default_State = "default";
    /// <summary>
    /// The round number fills the placeholder, so 2 gives "round2"; the default state above carries
    /// no round.
    /// </summary>
    public const string Round0Scene_BgSound_Round_State_Pattern = "round{0}";

    public const string Round0Scene_BoxBottom_InstructionScreen_Id = "instruction_screen";
    public const string Round0Scene_BoxBottom_InstructionScreen_Mapline_State_Pattern = "map_line{0}";

    public const string Round0Scene_BoxBottom_Id = "box_bottom";
    /// <summary>
    /// Unlike the patterns around it, this id has no {0} placeholder, so string.Format would leave
    /// it unchanged.
    /// </summary>
    public const string Round0Scene_ItemHolder0_Id = "itemHolder_";

    public const string Round0Scene_TotalWin_Id = "total_win";

    public const string Round0Scene_TxtContainer_Id = "txt_container";
    /// <summary>
    /// One argument fills the text state, so 3 gives "txt3".
    /// </summary>
    public const string Round0Scene_TxtContainer_Txt_State_Pattern = "txt{0}";

    public const string Round0Scene_Bg_Id = "bg";
    /// <summary>
    /// Both bg patterns take the round number, so 1 gives "round_1_static" and "round_1_move".
    /// </summary>
    public const string Round0Scene_Bg_Roundstatic_State_Pattern = "round_{0}_static";
    public const string Round0Scene_Bg_Roundmove_State_Pattern = "round_{0}_move";

    #endregion

    #region Round(1-2)Blue scene

    /// <summary>
    /// {0} appears twice, so one argument sets both the folder and the file name: 2 gives
    /// "bonus/round2/blue2.object".
    /// </summary>
    public const string RoundBlueScene_Path_Pattern = "bonus/round{0}/blue{0}.object";

    public const string RoundBlueScene_Animals_LoseSound_Id = "lose_sound";
    public const string RoundBlueScene_Animals_LoseSound_Default_State = "default";
    public const string RoundBlueScene_Animals_LoseSound_Play_State = "play";

    public const string RoundBlueScene_Animals_WinSound_Id = "win_sound";
    public const string RoundBlueScene_Animals_WinSound_Default_State = "default";
    public const string RoundBlueScene_Animals_WinSound_Play_State = "play";

    public const string RoundBlueScene_Animals_ClickSound_Id = "click_sound";
    public const string RoundBlueScene_Animals_ClickSound_Default_State = "default";
    public const string RoundBlueScene_Animals_ClickSound_Play_State = "play";

    public const string RoundBlueScene_Animals_AnimalStatic_Id = "animal_static";
    public const string RoundBlueScene_Animals_AnimalStatic_Nopick_State = "nopick";
    public const string RoundBlueScene_Animals_AnimalStatic_Pick_State = "pick";

    public const string RoundBlueScene_Animals_Item_ResultMcDim_Txt_Id = "txt";
    public const string RoundBlueScene_Animals_Item_ResultMcDim_Id = "result_mc_dim";
    public const string RoundBlueScene_Animals_Item_WinPosition_ResultMc_Txt_Id = "txt";
    public const string RoundBlueScene_Animals_Item_WinPosition_ResultMc_Id = "result_mc";
    public const string RoundBlueScene_Animals_Item_WinPosition_Id = "win_position";
    public const string RoundBlueScene_Animals_Item_LoosePosition_Id = "loose_position";

    /// <summary>
    /// An index fills the pattern, so 3 gives "item_3"; RoundBlueScene_Items_Count states there are
    /// four such items.
    /// </summary>
    public const string RoundBlueScene_Animals_Items_Id_Pattern = "item_{0}";
    public const int RoundBlueScene_Items_Count = 4;

    public const string RoundBlueScene_Animals_Item_Win_State = "win";
    public const string RoundBlueScene_Animals_Item_Up_State = "up";
    public const string RoundBlueScene_Animals_Item_Static_State = "static";
    public const string RoundBlueScene_Animals_Item_Lose_State = "lose";
    public const string RoundBlueScene_Animals_Item_DimLose_State = "dim_lose";
    public const string RoundBlueScene_Animals_Item_DimWin_State = "dim_win";

    public const string RoundBlueScene_Animals_Arrows_Id = "arrows";
    public const string RoundBlueScene_Animals_Arrows_On_State = "on";
    public const string RoundBlueScene_Animals_Arrows_Off_State = "off";

    public const string RoundBlueScene_Animals_AnimalContainer0_Id = "animal_container";
    /// <summary>
    /// Each animal-container pattern takes one argument: 2 gives "loose2_static", "win2" or
    /// "loose2". The plain "static" state needs no argument.
    /// </summary>
    public const string RoundBlueScene_Animals_AnimalContainer0_Loosestatic_State_Pattern = "loose{0}_static";
    public const string RoundBlueScene_Animals_AnimalContainer0_Win_State_Pattern = "win{0}";
    public const string RoundBlueScene_Animals_AnimalContainer0_Static_State = "static";
    public const string RoundBlueScene_Animals_AnimalContainer0_Loose_State_Pattern = "loose{0}";

    public const string RoundBlueScene_Animals_Id = "animals";
    public const string RoundBlueScene_Animals_Game_State = "game";
    public const string RoundBlueScene_Animals_HideGame_State = "hide_game";

    #endregion

    #region Win scene

    public const string WinScene_Path = "bonus/win/scene.object";
    /// <summary>
    /// The small and big variants of the total and formula texts pair with the pages states
    /// small_win and big_win below.
    /// </summary>
    public const string WinScene_Pages_TotalWinSmall_Id = "total_win_small";
    public const string WinScene_Pages_TotalWinBig_Id = "total_win_big";
    public const string WinScene_Pages_FormulaTextSmall_Id = "formula_text_small";
    public const string WinScene_Pages_FormulaTextBig_Id = "formula_text_big";

    public const string WinScene_Pages_Id = "pages";
    public const string WinScene_Pages_SmallWin_State = "small_win";
    public const string WinScene_Pages_BigWin_State = "big_win";
    public const string WinScene_Share_Id = "share";
    public const string WinScene_BackToGame_Id = "back_to_game";

    #endregion
  }
}
