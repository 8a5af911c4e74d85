/*
 * Holds the string keys and counts used by the intro, panel, round and win scenes: scene object
 * paths, element ids, state names, and format patterns whose {0} placeholder is filled with a
 * number. Every member is a public const, so its value is compiled into any code that reads it,
 * and a changed value reaches other assemblies only when they are rebuilt.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame25
{
	public class Constants
	{
		public const string IntroScene_Path = "bonus/intro/scene.object";
		public const string IntroScene_MysteriesTextId = "mysteries_text";
		public const string IntroScene_SolvedTextId = "solved_text";
		public const string IntroScene_WinTextId = "win_text";

		public const string IntroScene_BackgroundSoundId = "background_sound";
		public const string IntroScene_BackgroundSound_DefaultState = "default";
		public const string IntroScene_BackgroundSound_StopState = "stop";

		/// <summary>
		/// Composite format pattern: formatting it with 2 gives "game2". IntroScene_Games_Count
		/// says how many such names there are, but the index the first name starts from is left to
		/// the caller.
		/// </summary>
		public const string IntroScene_Games_Pattern = "game{0}";
		public const int IntroScene_Games_Count = 4;
		public const string IntroScene_Games_SolvedStaticState = "solved_static";
		public const string IntroScene_Games_UpState = "up";
		public const string IntroScene_Games_SolvedAnimState = "solved_anim";

		public const string PanelScene_Path = "bonus/panel/scene.object";
		/// <summary>
		/// Holds the same text as IntroScene_SolvedTextId but is a separate constant, so an element
		/// renamed in one scene needs only its own constant changed.
		/// </summary>
		public const string PanelScene_SolvedTextId = "solved_text";
		public const string PanelScene_WinTextId = "win_text";
		public const string PanelScene_TableTextId = "table_text";
		public const string PanelScene_TableText_TextStatePattern = "text_{0}";
		/// <summary>
		/// Unlike the other state names, this value starts with an underscore. It is kept apart
		/// from TableText_TextStatePattern, which produces text_0, text_1 and so on.
		/// </summary>
		public const string PanelScene_TableText_LastState = "_last";

		/// <summary>
		/// One pattern serves every round: formatting it with 1 gives bonus/round1/scene.object.
		/// </summary>
		public const string RoundScene_Path = "bonus/round{0}/scene.object";

		public const string Round1Scene_SoundId = "sound";
		public const string Round1Scene_SoundBgId = "sound_bg";
		public const string Round1Scene_PanelHolderId = "panel_holder";

		public const string Round1Scene_Sound_DefaultState = "default";
		public const string Round1Scene_Sound_WinState = "win";
		public const string Round1Scene_Sound_LoseState = "lose";

		public const string Round1Scene_SoundBg_DefaultState = "default";
		public const string Round1Scene_SoundBg_StartState = "start";

		public const string Round1Scene_Items_Pattern = "item{0}";
		public const int Round1Scene_Items_Count = 5;
		public const string Round1Scene_Items_WinState = "win";
		public const string Round1Scene_Items_LoseDimState = "lose_dim";
		public const string Round1Scene_Items_UpState = "up";
		public const string Round1Scene_Items_WinDimState = "win_dim";
		public const string Round1Scene_Items_LoseState = "lose";

		public const string WinScene_Path = "bonus/win/scene.object";
		public const string WinScene_FormulaTextId = "formula_text";
		public const string WinScene_TotalWinTextId = "total_win_text";
		public const string WinScene_SolvedTextId = "solved_text";
		public const string WinScene_ShareId = "share";
		public const string WinScene_BackToGameId = "back_to_game";
		public const string WinScene_PagesId = "pages";
		public const string WinScene_Pages_WinState = "win";
		public const string WinScene_Pages_LoseState = "lose";
	}
}
