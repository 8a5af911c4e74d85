/*
 * Static facade that re-exposes selected strings from BRITEVEX.TextResources.AppResources under
 * the Shared namespace. Each property reads the source property on every access, so it returns
 * whatever that property gives at the time of the call.
 */
namespace BRITEVEX.Shared.TextResources
{
	/// <summary>
	/// To add a string, add a property that forwards to the property of the same name in the source
	/// class.
	/// </summary>
	public static class AppResources
	{
		public static string CoinSymbol => BRITEVEX.TextResources.AppResources.CoinSymbol;

		public static string Popups_btnName_Buy => BRITEVEX.TextResources.AppResources.Popups_btnName_Buy;

		public static string Popups_btnName_Ok => BRITEVEX.TextResources.AppResources.Popups_btnName_Ok;

		public static string SlotoClubTooltipPointsText => BRITEVEX.TextResources.AppResources.SlotoClubTooltipPointsText;

		public static string SlotoClubTooltipCollectCoinsText => BRITEVEX.TextResources.AppResources.SlotoClubTooltipCollectCoinsText;

		public static string SlotoClubTooltipCollectDaysText => BRITEVEX.TextResources.AppResources.SlotoClubTooltipCollectDaysText;

		public static string SlotoClubGoalToolTipText => BRITEVEX.TextResources.AppResources.SlotoClubGoalToolTipText;

		public static string SlotoClubTooltipReachedLevelText => BRITEVEX.TextResources.AppResources.SlotoClubTooltipReachedLevelText;

		public static string SlotoClubSpinTooltipText => BRITEVEX.TextResources.AppResources.SlotoClubSpinTooltipText;

		public static string Popups_title_SpaceOopsDots => BRITEVEX.TextResources.AppResources.Popups_title_SpaceOopsDots;

		public static string Popups_line_YouHaveAlreadyPlayedBounusOnAnotherDevice => BRITEVEX.TextResources.AppResources.Popups_line_YouHaveAlreadyPlayedBounusOnAnotherDevice;
	}
}
