/*
 * Constants for this promotion: the icon name and icon ids, settings for placing injected promo
 * icons on reels, an intro popup scene path, and state ids for the side bar, whose move state is
 * built from a pattern.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.JackpotJonesGameMania
{
	public static class JackpotJonesGameManiaConstants
	{
		public const string JackpotJonesGameManiaIconName = "Jackpot Jones Game Mania";
		public const int JackpotJonesGameManiaIconId = 23;
        public const int JackpotJonesUsualArrowIconId = 20;

		public const int ReelContainingPromoIconId = 2;
		public const int IconsPerSpinnedReel = 2;
		public const int InjectedIconsMaxRowLength = 1;
		public const int InjectedIconsToSpecialIconsMinDistance = 5;

		public const string JackpotJonesBeforeBonusIntroPopup = "slot/popups/progressbar/intro/promo/scene.object";
		public const string JackpotJonesPromoArrowToPanelReyId = "green_promo";

		public const string JackpotJonesSideBarPromoSkipStateId = "skip_promo";
		/// <summary>
		/// Takes one argument. For example, 3 gives "move_3_promo".
		/// </summary>
		public const string JackpotJonesSideBarPromoMoveStatePattern = "move_{0}_promo";
		public const string JackpotJonesSideBarPromoFinishAnimStateId = "win_promo";
	}
}
