/*
 * Holds, as compile-time constants, the scene file paths and the element ids and state names for a
 * bonus game's intro scene, rounds zero to four and win scene. Values are grouped by scene and
 * then by element. Many strings repeat across rounds, such as the sound ids and the default and
 * play states. Entries ending in Pattern hold a {0} placeholder for string.Format, and the int
 * Count entries sit beside the item and flyanimal patterns.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame21
{
  /// <summary>
  /// Because every member is a const, its value is copied into each calling assembly when that
  /// assembly is compiled, so editing a value here only takes effect in code rebuilt against it.
  /// </summary>
  public class Constants
  {
#region Path_Constants
    /// <summary>
    /// Scene paths are relative strings, each ending in scene.object, and the rounds follow one
    /// scheme, so round N lives under bonus/roundN.
    /// </summary>
    public const string IntroScene_Path = "bonus/intro/scene.object";
    public const string Round0Scene_Path = "bonus/round0/scene.object";
    public const string Round1Scene_Path = "bonus/round1/scene.object";
    public const string Round2Scene_Path = "bonus/round2/scene.object";
    public const string Round3Scene_Path = "bonus/round3/scene.object";
    public const string Round4Scene_Path = "bonus/round4/scene.object";
    public const string WinScene_Path = "bonus/win/scene.object";
#endregion

#region ElementScene_Constants
    /// <summary>
    /// This is the only id listed for the intro scene.
    /// </summary>
    public const string IntroScene_StartId = "start";

    // round0
    public const string Round0Scene_BgSoundId = "bg_sound";
    /// <summary>
    /// Round 0 ids name the item holder, total win, box bottom and background elements of its
    /// scene, with the background sound id just above.
    /// </summary>
    public const string Round0Scene_ItemHolder0Id = "itemHolder_0";
    public const string Round0Scene_TotalWinId = "total_win";
    public const string Round0Scene_BoxBottomId = "box_bottom";
    public const string Round0Scene_BgId = "bg";
    /// <summary>
    /// Default sound state; the round pattern below gives one state per round, for example
    /// string.Format with 2 yields round2.
    /// </summary>
    public const string Round0Scene_BgSound_DefaultState = "default";
    public const string Round0Scene_BgSound_RoundStatePattern = "round{0}";
    /// <summary>
    /// In these names the instruction screen sits under the box bottom element, and its map line
    /// states come from the pattern below, so index 3 gives map_line3.
    /// </summary>
    public const string Round0Scene_BoxBottom_InstructionScreenId = "instruction_screen";
    public const string Round0Scene_BoxBottom_InstructionScreen_MapLineStatePattern = "map_line{0}";

    /// <summary>
    /// Background states pair a round number with static or move; rounds 0 to 2 have both forms,
    /// and round 3 has only a static one.
    /// </summary>
    public const string Round0Scene_Bg_Round3StaticState = "round_3_static";
    public const string Round0Scene_Bg_Round0MoveState = "round_0_move";
    public const string Round0Scene_Bg_Round2MoveState = "round_2_move";
    public const string Round0Scene_Bg_Round2StaticState = "round_2_static";
    public const string Round0Scene_Bg_Round1StaticState = "round_1_static";
    public const string Round0Scene_Bg_Round1MoveState = "round_1_move";
    public const string Round0Scene_Bg_Round0StaticState = "round_0_static";
    /// <summary>
    /// Formatting with an index gives names such as flyanimal1; whether names start at flyanimal0
    /// or flyanimal1 depends on the index the caller begins with.
    /// </summary>
    public const string Round0Scene_Bg_Flyanimals_Pattern = "flyanimal{0}";
    /// <summary>
    /// Number of flyanimal elements that go with the pattern above.
    /// </summary>
    public const int Round0Scene_Bg_Flyanimals_Count = 2;
    /// <summary>
    /// Each flyanimal has these two states, the same default and play pair that the sound elements
    /// use.
    /// </summary>
    public const string Round0Scene_Bg_Flyanimals_DefaultState = "default";
    public const string Round0Scene_Bg_Flyanimals_PlayState = "play";

    // round1
    public const string Round1Scene_WinSoundId = "win_sound";
    /// <summary>
    /// Rounds 1 to 4 reuse the same id and state strings, but each round has its own constants, so
    /// one round's value can change without touching the others.
    /// </summary>
    public const string Round1Scene_LoseSoundId = "lose_sound";
    public const string Round1Scene_DownSoundId = "down_sound";
    public const string Round1Scene_ClickSoundId = "click_sound";
    public const string Round1Scene_HousesId = "houses";
    /// <summary>
    /// Every sound element uses default and play as its two states.
    /// </summary>
    public const string Round1Scene_WinSound_DefaultState = "default";
    public const string Round1Scene_WinSound_PlayState = "play";
    public const string Round1Scene_LoseSound_DefaultState = "default";
    public const string Round1Scene_LoseSound_PlayState = "play";
    public const string Round1Scene_DownSound_DefaultState = "default";
    public const string Round1Scene_DownSound_PlayState = "play";
    public const string Round1Scene_ClickSound_DefaultState = "default";
    public const string Round1Scene_ClickSound_PlayState = "play";

    /// <summary>
    /// States of the houses element that show or hide the game.
    /// </summary>
    public const string Round1Scene_Houses_GameState = "game";
    public const string Round1Scene_Houses_HideGameState = "hide_game";
    /// <summary>
    /// Item names come from this pattern; with a count of 5, formatting indices 1 to 5 gives item_1
    /// to item_5, and indices 0 to 4 gives item_0 to item_4.
    /// </summary>
    public const string Round1Scene_Houses_Items_Pattern = "item_{0}";
    public const int Round1Scene_Houses_Items_Count = 5;

    /// <summary>
    /// In these names each item holds a result_win child and a result_win_dim child.
    /// </summary>
    public const string Round1Scene_Houses_Items_ResultWinId = "result_win";
    public const string Round1Scene_Houses_Items_ResultWinDimId = "result_win_dim";

    public const string Round1Scene_Houses_Items_WinState = "win";
    public const string Round1Scene_Houses_Items_DimLoseState = "dim_lose";
    public const string Round1Scene_Houses_Items_UpState = "up";
    public const string Round1Scene_Houses_Items_DimWinState = "dim_win";
    public const string Round1Scene_Houses_Items_LoseState = "lose";

    /// <summary>
    /// Both text ids are txt, so code that reaches them must tell the two apart by the parent
    /// element it searches under, not by the id itself.
    /// </summary>
    public const string Round1Scene_Houses_Items_ResultWin_TxtId = "txt";
    public const string Round1Scene_Houses_Items_ResultWinDim_TxtId = "txt";

    // round2
    public const string Round2Scene_WinSoundId = "win_sound";
    public const string Round2Scene_LoseSoundId = "lose_sound";
    public const string Round2Scene_DownSoundId = "down_sound";
    public const string Round2Scene_ClickSoundId = "click_sound";
    public const string Round2Scene_HousesId = "houses";
    public const string Round2Scene_WinSound_DefaultState = "default";
    public const string Round2Scene_WinSound_PlayState = "play";
    public const string Round2Scene_LoseSound_DefaultState = "default";
    public const string Round2Scene_LoseSound_PlayState = "play";
    public const string Round2Scene_DownSound_DefaultState = "default";
    public const string Round2Scene_DownSound_PlayState = "play";
    public const string Round2Scene_ClickSound_DefaultState = "default";
    public const string Round2Scene_ClickSound_PlayState = "play";

    public const string Round2Scene_Houses_GameState = "game";
    public const string Round2Scene_Houses_HideGameState = "hide_game";
    public const string Round2Scene_Houses_Items_Pattern = "item_{0}";
    /// <summary>
    /// Round 2 has 5 items, the same as round 1, while rounds 3 and 4 have 4.
    /// </summary>
    public const int Round2Scene_Houses_Items_Count = 5;

    public const string Round2Scene_Houses_Items_ResultWinId = "result_win";
    public const string Round2Scene_Houses_Items_ResultWinDimId = "result_win_dim";

    public const string Round2Scene_Houses_Items_WinState = "win";
    public const string Round2Scene_Houses_Items_DimLoseState = "dim_lose";
    public const string Round2Scene_Houses_Items_UpState = "up";
    public const string Round2Scene_Houses_Items_DimWinState = "dim_win";
    public const string Round2Scene_Houses_Items_LoseState = "lose";

    public const string Round2Scene_Houses_Items_ResultWin_TxtId = "txt";
    public const string Round2Scene_Houses_Items_ResultWinDim_TxtId = "txt";

    // round3
    public const string Round3Scene_WinSoundId = "win_sound";
    public const string Round3Scene_LoseSoundId = "lose_sound";
    public const string Round3Scene_DownSoundId = "down_sound";
    public const string Round3Scene_ClickSoundId = "click_sound";
    public const string Round3Scene_HousesId = "houses";
    public const string Round3Scene_WinSound_DefaultState = "default";
    public const string Round3Scene_WinSound_PlayState = "play";
    public const string Round3Scene_LoseSound_DefaultState = "default";
    public const string Round3Scene_LoseSound_PlayState = "play";
    public const string Round3Scene_DownSound_DefaultState = "default";
    public const string Round3Scene_DownSound_PlayState = "play";
    public const string Round3Scene_ClickSound_DefaultState = "default";
    public const string Round3Scene_ClickSound_PlayState = "play";
    /// <summary>
    /// Round 3 alone names one item directly; item_1 equals the item pattern formatted with 1, and
    /// the child ids and states below match the generic item ones.
    /// </summary>
    public const string Round3Scene_Houses_Item1Id = "item_1";

    public const string Round3Scene_Houses_GameState = "game";
    public const string Round3Scene_Houses_HideGameState = "hide_game";
    public const string Round3Scene_Houses_Items_Pattern = "item_{0}";
    /// <summary>
    /// With 4 items in round 3, the pattern yields four names, one fewer than in rounds 1 and 2.
    /// </summary>
    public const int Round3Scene_Houses_Items_Count = 4;

    public const string Round3Scene_Houses_Items_ResultWinId = "result_win";
    public const string Round3Scene_Houses_Items_ResultWinDimId = "result_win_dim";

    public const string Round3Scene_Houses_Items_WinState = "win";
    public const string Round3Scene_Houses_Items_DimLoseState = "dim_lose";
    public const string Round3Scene_Houses_Items_UpState = "up";
    public const string Round3Scene_Houses_Items_DimWinState = "dim_win";
    public const string Round3Scene_Houses_Items_LoseState = "lose";

    public const string Round3Scene_Houses_Items_ResultWin_TxtId = "txt";
    public const string Round3Scene_Houses_Items_ResultWinDim_TxtId = "txt";

    public const string Round3Scene_Houses_Item1_ResultWinDimId = "result_win_dim";
    public const string Round3Scene_Houses_Item1_ResultWinId = "result_win";

    public const string Round3Scene_Houses_Item1_WinState = "win";
    public const string Round3Scene_Houses_Item1_DimLoseState = "dim_lose";
    public const string Round3Scene_Houses_Item1_UpState = "up";
    public const string Round3Scene_Houses_Item1_DimWinState = "dim_win";
    public const string Round3Scene_Houses_Item1_LoseState = "lose";

    /// <summary>
    /// These share the txt value with the generic item text ids, so the same parent rule applies.
    /// </summary>
    public const string Round3Scene_Houses_Item1_ResultWinDim_TxtId = "txt";
    public const string Round3Scene_Houses_Item1_ResultWin_TxtId = "txt";

    // round4
    public const string Round4Scene_WinSoundId = "win_sound";
    /// <summary>
    /// Round 4 ids repeat those of round 3, except for the single-item entries.
    /// </summary>
    public const string Round4Scene_LoseSoundId = "lose_sound";
    public const string Round4Scene_DownSoundId = "down_sound";
    public const string Round4Scene_ClickSoundId = "click_sound";
    public const string Round4Scene_HousesId = "houses";
    public const string Round4Scene_WinSound_DefaultState = "default";
    public const string Round4Scene_WinSound_PlayState = "play";
    public const string Round4Scene_LoseSound_DefaultState = "default";
    public const string Round4Scene_LoseSound_PlayState = "play";
    public const string Round4Scene_DownSound_DefaultState = "default";
    public const string Round4Scene_DownSound_PlayState = "play";
    public const string Round4Scene_ClickSound_DefaultState = "default";
    public const string Round4Scene_ClickSound_PlayState = "play";
    public const string Round4Scene_Houses_GameState = "game";
    public const string Round4Scene_Houses_HideGameState = "hide_game";
    public const string Round4Scene_Houses_Items_Pattern = "item_{0}";
    /// <summary>
    /// Round 4 also has 4 items.
    /// </summary>
    public const int Round4Scene_Houses_Items_Count = 4;

    public const string Round4Scene_Houses_Items_ResultWinId = "result_win";
    public const string Round4Scene_Houses_Items_ResultWinDimId = "result_win_dim";

    public const string Round4Scene_Houses_Items_WinState = "win";
    public const string Round4Scene_Houses_Items_DimLoseState = "dim_lose";
    public const string Round4Scene_Houses_Items_UpState = "up";
    public const string Round4Scene_Houses_Items_DimWinState = "dim_win";
    public const string Round4Scene_Houses_Items_LoseState = "lose";

    public const string Round4Scene_Houses_Items_ResultWin_TxtId = "txt";
    public const string Round4Scene_Houses_Items_ResultWinDim_TxtId = "txt";

    // win
    public const string WinScene_BackToGameId = "back_to_game";
    /// <summary>
    /// The win scene has back-to-game and share elements and a pages element, which holds the
    /// totals and formula texts below.
    /// </summary>
    public const string WinScene_PagesId = "pages";
    public const string WinScene_ShareId = "share";

    /// <summary>
    /// Pages carry a small and a big variant of both the total win and the formula text.
    /// </summary>
    public const string WinScene_Pages_TotalWinSmallId = "total_win_small";
    public const string WinScene_Pages_FormulaTextSmallId = "formula_text_small";
    public const string WinScene_Pages_TotalWinBigId = "total_win_big";
    public const string WinScene_Pages_FormulaTextBigId = "formula_text_big";

    /// <summary>
    /// These pages states are named after the small and big variants above.
    /// </summary>
    public const string WinScene_Pages_SmallWinState = "small_win";
    public const string WinScene_Pages_BigWinState = "big_win";
#endregion
  }
}
