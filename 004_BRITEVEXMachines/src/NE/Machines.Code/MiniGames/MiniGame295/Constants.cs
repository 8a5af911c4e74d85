/*
 * Holds the names the bonus scenes are addressed by: the object path of the intro, round and win
 * scenes, node ids inside them, state names, format patterns carrying a {0} slot, and item counts.
 * Constants are grouped by prefix, scene first and node second, and being const their values are
 * compiled into each caller, so a change needs those callers rebuilt.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame295
{
	public class Constants
	{
		public const string IntroScene_Path = "bonus/intro/scene.object";

		public const string IntroScene_StartId = "start";
		public const string IntroScene_BugId = "bug";
		public const string IntroScene_GrassId = "grass";

		public const string IntroScene_Bug_BugStaticId = "bug_static";
		/// <summary>
		/// DefaultState here and the many other default constants share one value but are separate
		/// constants, so editing one leaves the rest unchanged.
		/// </summary>
		public const string IntroScene_Bug_DefaultState = "default";
		public const string IntroScene_Bug_AnimState = "anim";
		public const string IntroScene_Grass_OnState = "on";
		public const string IntroScene_Grass_OffState = "off";

		/// <summary>
		/// Round scene file, the scene most of the remaining constants belong to by prefix.
		/// </summary>
		public const string RoundScene_Path = "bonus/round/scene.object";

		public const string RoundScene_PickPopupId = "pick_popup";
		public const string RoundScene_PopupsId = "popups";
		public const string RoundScene_FlobjectsId = "flobjects";
		public const string RoundScene_MultiplierId = "multiplier";
		public const string RoundScene_StarsId = "stars";
		public const string RoundScene_Flyflower2Id = "flyflower2";
		public const string RoundScene_FlyflowerId = "flyflower";
		public const string RoundScene_TextId = "text";
		public const string RoundScene_PlaceholdersId = "placeholders";
		public const string RoundScene_BugholderId = "bugholder";
		public const string RoundScene_BugManId = "bug_man";
		public const string RoundScene_LadyBugId = "lady_bug";
		public const string RoundScene_FlowersId = "flowers";
		public const string RoundScene_TotalwinId = "totalwin";
		public const string RoundScene_SaluteId = "salute";
		public const string RoundScene_TextPicksLeftId = "text_picks_left";
		public const string RoundScene_PicksLeftStatesId = "picks_left_states";
		public const string RoundScene_BgSoundId = "bg_sound";
		public const string RoundScene_WinSoundsId = "win_sounds";

		/// <summary>
		/// The three Pattern values below each hold one {0} slot and must be formatted before use;
		/// string.Format with 2 turns PickStatePattern into pick2.
		/// </summary>
		public const string RoundScene_PickPopup_OffState = "off";
		public const string RoundScene_PickPopup_DefaultStatePattern = "default{0}";
		public const string RoundScene_PickPopup_DelayStatePattern = "delay{0}";
		public const string RoundScene_PickPopup_PickStatePattern = "pick{0}";

		public const string RoundScene_Popups_DefaultState = "default";
		/// <summary>
		/// Formatted the same way, e.g. 3 gives ring3.
		/// </summary>
		public const string RoundScene_Popups_RingStatePattern = "ring{0}";

		/// <summary>
		/// Same value as RoundScene_Text_FlowerTexts_PicksUpWinTextId further down.
		/// </summary>
		public const string RoundScene_Flobjects_PicksUpWinTextId = "picks_up_win_text";
		public const string RoundScene_Flobjects_DefaultState = "default";
		public const string RoundScene_Flobjects_FlyPicksState = "fly_picks";
		public const string RoundScene_Flobjects_FlyMultState = "fly_mult";

		public const string RoundScene_Multiplier_TextMultiplierXId = "text_multiplier_x";
		public const string RoundScene_Multiplier_MultiplyingState = "multiplying";
		public const string RoundScene_Multiplier_MultState = "mult";

		/// <summary>
		/// Pattern and Count pairs go together: formatting the pattern with Count different indexes
		/// gives the node names, here four win_star names.
		/// </summary>
		public const string RoundScene_Stars_WinStars_Pattern = "win_star{0}";
		public const int RoundScene_Stars_WinStars_Count = 4;
		public const string RoundScene_Stars_WinStars_DefaultState = "default";
		public const string RoundScene_Stars_WinStars_ShowState = "show";

		/// <summary>
		/// Flyflower2 uses green where Flyflower uses red, mirroring the Salute green and red
		/// states further down.
		/// </summary>
		public const string RoundScene_Flyflower2_DefaultState = "default";
		public const string RoundScene_Flyflower2_GreenState = "green";

		public const string RoundScene_Flyflower_DefaultState = "default";
		public const string RoundScene_Flyflower_RedState = "red";

		/// <summary>
		/// 24 flower texts, the same count as flower placeholders, flowers and the icon array in
		/// FlowerConverter.
		/// </summary>
		public const string RoundScene_Text_FlowerTexts_Pattern = "flower_text_{0}";
		public const int RoundScene_Text_FlowerTexts_Count = 24;
		public const string RoundScene_Text_FlowerTexts_PicksUpWinTextId = "picks_up_win_text";
		/// <summary>
		/// These state names include those produced elsewhere: StateHelper returns lpicks,
		/// lmultiplier or lpoints and RestoreConverter returns rpicks, rmultiplier or rpoints, as
		/// the same strings written out as literals there.
		/// </summary>
		public const string RoundScene_Text_FlowerTexts_LmultiplierState = "lmultiplier";
		public const string RoundScene_Text_FlowerTexts_WpointsState = "wpoints";
		public const string RoundScene_Text_FlowerTexts_RmultiplierState = "rmultiplier";
		public const string RoundScene_Text_FlowerTexts_DefaultState = "default";
		public const string RoundScene_Text_FlowerTexts_WmultiplierState = "wmultiplier";
		public const string RoundScene_Text_FlowerTexts_RpointsState = "rpoints";
		public const string RoundScene_Text_FlowerTexts_WpicksState = "wpicks";
		public const string RoundScene_Text_FlowerTexts_LpicksState = "lpicks";
		public const string RoundScene_Text_FlowerTexts_RpicksState = "rpicks";
		public const string RoundScene_Text_FlowerTexts_LpointsState = "lpoints";
		/// <summary>
		/// Two points win text names, built from the pattern with one index each.
		/// </summary>
		public const string RoundScene_Text_FlowerTexts_PointsWinTexts_Pattern = "points_win_text{0}";
		public const int RoundScene_Text_FlowerTexts_PointsWinTexts_Count = 2;

		/// <summary>
		/// Placeholder node ids; FlowerPlaceholders below gives 24 more by pattern.
		/// </summary>
		public const string RoundScene_Placeholders_OutstageId = "outstage";
		public const string RoundScene_Placeholders_TwId = "tw";
		public const string RoundScene_Placeholders_FlowergreenId = "flowergreen";
		public const string RoundScene_Placeholders_FlowerredId = "flowerred";
		public const string RoundScene_Placeholders_MiddleId = "middle";
		public const string RoundScene_Placeholders_FlowerPlaceholders_Pattern = "flower_placeholder_{0}";
		public const int RoundScene_Placeholders_FlowerPlaceholders_Count = 24;

		/// <summary>
		/// Bugholder, BugMan and Flowers all use the pattern flower_{0}, so one index formats to
		/// the same string for each, e.g. 5 gives flower_5.
		/// </summary>
		public const string RoundScene_Bugholder_Flowerholder2Id = "flowerholder2";
		public const string RoundScene_Bugholder_FlowerStatePattern = "flower_{0}";
		public const string RoundScene_Bugholder_DefaultState = "default";

		public const string RoundScene_BugMan_FlowerStatePattern = "flower_{0}";
		public const string RoundScene_BugMan_DefaultState = "default";
		/// <summary>
		/// Two flowerholder names; Bugholder_Flowerholder2Id above equals what this pattern gives
		/// when formatted with 2.
		/// </summary>
		public const string RoundScene_BugMan_Flowerholders_Pattern = "flowerholder{0}";
		public const int RoundScene_BugMan_Flowerholders_Count = 2;

		/// <summary>
		/// Only PicksStatePattern needs formatting; the other lady bug states are fixed strings.
		/// </summary>
		public const string RoundScene_LadyBug_MultipState = "multip";
		public const string RoundScene_LadyBug_PicksStatePattern = "picks{0}";
		public const string RoundScene_LadyBug_CoinsState = "coins";
		public const string RoundScene_LadyBug_ChangeState = "change";
		public const string RoundScene_LadyBug_WaitState = "wait";

		public const string RoundScene_Flowers_Flowers_Pattern = "flower_{0}";
		public const int RoundScene_Flowers_Flowers_Count = 24;
		/// <summary>
		/// Per-flower states for the names built from Flowers_Pattern.
		/// </summary>
		public const string RoundScene_Flowers_Flowers_WinState = "win";
		public const string RoundScene_Flowers_Flowers_UpState = "up";
		public const string RoundScene_Flowers_Flowers_DimmedState = "dimmed";

		public const string RoundScene_Totalwin_TextTotalwinId = "text_totalwin";
		public const string RoundScene_Totalwin_Totalwin1State = "totalwin1";
		public const string RoundScene_Totalwin_TwinkingState = "twinking";

		public const string RoundScene_Salute_GreenState = "green";
		public const string RoundScene_Salute_HideState = "hide";
		public const string RoundScene_Salute_RedState = "red";

		public const string RoundScene_PicksLeftStates_PickLeftState = "pick_left";
		public const string RoundScene_PicksLeftStates_PicksLeftState = "picks_left";

		/// <summary>
		/// BgSound and WinSounds both have a default state, again shared only by value.
		/// </summary>
		public const string RoundScene_BgSound_DefaultState = "default";
		public const string RoundScene_BgSound_StopState = "stop";

		public const string RoundScene_WinSounds_DefaultState = "default";
		public const string RoundScene_WinSounds_WinState = "win";
		public const string RoundScene_WinSounds_MultiplierState = "multiplier";
		public const string RoundScene_WinSounds_PicksState = "picks";

		/// <summary>
		/// Win scene file and its node ids, which carry no states or patterns here.
		/// </summary>
		public const string WinScene_Path = "bonus/win/scene.object";

		public const string WinScene_BackToGameId = "back_to_game";
		public const string WinScene_ShareId = "share";
		public const string WinScene_FormulaTextId = "formula_text";
		public const string WinScene_TotalWinTextId = "total_win_text";
	}
}
