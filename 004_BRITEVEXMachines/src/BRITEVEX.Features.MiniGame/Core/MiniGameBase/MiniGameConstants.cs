/*
 * Shared constants for mini-game scenes: the intro and win scene paths, the ids of their buttons
 * and nodes, the page state ids of the win popup, and templates for bonus keys.
 */
namespace BRITEVEX.Machines.MiniGames.Common
{
	public class CommonMiniGameConstants
	{
		public const int BigWin = 2;

		public const string IntroScene_Path = "bonus/intro/scene.object";
		public const string IntroScene_StartId = "btn_start";

		public const string WinScene_Path = "bonus/win/scene.object";
		public const string WinScene_BackToGameId = "btn_backToGame";
		public const string WinScene_ShareId = "ckx_share";
		public const string WinScene_PagesId = "pages";

		/// <summary>
		/// These page state ids are what FinishPopupPagesNodeFree passes to ControlNode.ToState to
		/// pick a page.
		/// </summary>
		public const string WinScene_Pages_SmallWinState = "small_win";
		public const string WinScene_Pages_BigWinState = "big_win";
		public const string WinScene_Pages_LoseState = "lose";
		public const string WinScene_Pages_WinState = "win";

		/// <summary>
		/// A string.Format template, so round 3 gives "bonusRound_3"; the next template takes the
		/// level first, then the round.
		/// </summary>
		public const string BonusRoundKeyTemplate = "bonusRound_{0}";
		public const string BonusLevelAndRoundKeyTemplate = "bonusLevel_{0}_bonusRound_{1}";
	}
}
