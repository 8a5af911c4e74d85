/*
 * Localized SlotoClub tooltip and summary strings, split over two partial declarations of
 * AppResources that merge into one class. Each ...Field getter returns a key that matches its
 * partner's name, and the partner translates it through TranslateString.
 */
namespace BRITEVEX.TextResources
{
  public static partial class AppResources
  {
    /// <summary>
    /// Bet tooltip key, declared in the first partial block.
    /// </summary>
    public static string SlotoClubBetTooltipField { get { return "SlotoClubBetTooltip"; } }

    public static string SlotoClubBetTooltip { get { return TranslateString(SlotoClubBetTooltipField); } }
  }

  public static partial class AppResources
  {
    /// <summary>
    /// Tooltip keys for the points, collect-coins and collect-days texts.
    /// </summary>
    public static string SlotoClubTooltipPointsTextField { get { return "SlotoClubTooltipPointsText"; } }

    public static string SlotoClubTooltipPointsText { get { return TranslateString(SlotoClubTooltipPointsTextField); } }

    public static string SlotoClubTooltipCollectCoinsTextField { get { return "SlotoClubTooltipCollectCoinsText"; } }

    public static string SlotoClubTooltipCollectCoinsText { get { return TranslateString(SlotoClubTooltipCollectCoinsTextField); } }

    public static string SlotoClubTooltipCollectDaysTextField { get { return "SlotoClubTooltipCollectDaysText"; } }

    public static string SlotoClubTooltipCollectDaysText { get { return TranslateString(SlotoClubTooltipCollectDaysTextField); } }

    /// <summary>
    /// Goal, reached-level and spin tooltip keys.
    /// </summary>
    public static string SlotoClubGoalToolTipTextField { get { return "SlotoClubGoalToolTipText"; } }

    public static string SlotoClubGoalToolTipText { get { return TranslateString(SlotoClubGoalToolTipTextField); } }

    public static string SlotoClubTooltipReachedLevelTextField { get { return "SlotoClubTooltipReachedLevelText"; } }

    public static string SlotoClubTooltipReachedLevelText { get { return TranslateString(SlotoClubTooltipReachedLevelTextField); } }

    public static string SlotoClubSpinTooltipTextField { get { return "SlotoClubSpinTooltipText"; } }

    public static string SlotoClubSpinTooltipText { get { return TranslateString(SlotoClubSpinTooltipTextField); } }

    /// <summary>
    /// Texts for turned coins, days in club and turned club points.
    /// </summary>
    public static string SlotoClubTurnedCoinsField { get { return "SlotoClubTurnedCoins"; } }

    public static string SlotoClubTurnedCoins { get { return TranslateString(SlotoClubTurnedCoinsField); } }

    public static string SlotoClub_daysInClubField { get { return "SlotoClub_daysInClub"; } }

    public static string SlotoClub_daysInClub { get { return TranslateString(SlotoClub_daysInClubField); } }

    public static string SlotoClubTurnedClubPointsField { get { return "SlotoClubTurnedClubPoints"; } }

    public static string SlotoClubTurnedClubPoints { get { return TranslateString(SlotoClubTurnedClubPointsField); } }

    /// <summary>
    /// A raffles error key is declared in this SlotoClub part as well; TranslateString receives
    /// only the key, so where the key is declared does not affect the lookup.
    /// </summary>
    public static string RafflesErrorFeatureNotAvailableField { get { return "RafflesErrorFeatureNotAvailable"; } }

    public static string RafflesErrorFeatureNotAvailable { get { return TranslateString(RafflesErrorFeatureNotAvailableField); } }
  }
}
