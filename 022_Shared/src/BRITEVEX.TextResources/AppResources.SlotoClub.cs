namespace BRITEVEX.TextResources
{
  // The SlotoClub bet tooltip's text over the bottom panel (SlotoClubBetTooltip: the least bet that earns club points).
  public static partial class AppResources
  {
    public static string SlotoClubBetTooltipField { get { return "SlotoClubBetTooltip"; } }

    public static string SlotoClubBetTooltip { get { return TranslateString(SlotoClubBetTooltipField); } }
  }

  // The club's tooltips, notifications and pass-expired popup, and the raffles screen's error: keys as their callers name them.
  public static partial class AppResources
  {
    // the club points line of the top panel tooltip and notification (SlotoClubMessageView, ShowSlotoClubNotificationCommandDecorator)
    public static string SlotoClubTooltipPointsTextField { get { return "SlotoClubTooltipPointsText"; } }

    public static string SlotoClubTooltipPointsText { get { return TranslateString(SlotoClubTooltipPointsTextField); } }

    // the coins collected in bonus mode
    public static string SlotoClubTooltipCollectCoinsTextField { get { return "SlotoClubTooltipCollectCoinsText"; } }

    public static string SlotoClubTooltipCollectCoinsText { get { return TranslateString(SlotoClubTooltipCollectCoinsTextField); } }

    // the days in bonus mode
    public static string SlotoClubTooltipCollectDaysTextField { get { return "SlotoClubTooltipCollectDaysText"; } }

    public static string SlotoClubTooltipCollectDaysText { get { return TranslateString(SlotoClubTooltipCollectDaysTextField); } }

    // the goal to reach and the days in the club
    public static string SlotoClubGoalToolTipTextField { get { return "SlotoClubGoalToolTipText"; } }

    public static string SlotoClubGoalToolTipText { get { return TranslateString(SlotoClubGoalToolTipTextField); } }

    // the level reached
    public static string SlotoClubTooltipReachedLevelTextField { get { return "SlotoClubTooltipReachedLevelText"; } }

    public static string SlotoClubTooltipReachedLevelText { get { return TranslateString(SlotoClubTooltipReachedLevelTextField); } }

    // the reward spins
    public static string SlotoClubSpinTooltipTextField { get { return "SlotoClubSpinTooltipText"; } }

    public static string SlotoClubSpinTooltipText { get { return TranslateString(SlotoClubSpinTooltipTextField); } }

    // the pass-expired popup (SlotoClubPassExpairedPopup): the coins the club points turned into
    public static string SlotoClubTurnedCoinsField { get { return "SlotoClubTurnedCoins"; } }

    public static string SlotoClubTurnedCoins { get { return TranslateString(SlotoClubTurnedCoinsField); } }

    // the days in the club
    public static string SlotoClub_daysInClubField { get { return "SlotoClub_daysInClub"; } }

    public static string SlotoClub_daysInClub { get { return TranslateString(SlotoClub_daysInClubField); } }

    // the club points turned
    public static string SlotoClubTurnedClubPointsField { get { return "SlotoClubTurnedClubPoints"; } }

    public static string SlotoClubTurnedClubPoints { get { return TranslateString(SlotoClubTurnedClubPointsField); } }

    // the raffles screen's error when the feature is off (RafflesScreenController)
    public static string RafflesErrorFeatureNotAvailableField { get { return "RafflesErrorFeatureNotAvailable"; } }

    public static string RafflesErrorFeatureNotAvailable { get { return TranslateString(RafflesErrorFeatureNotAvailableField); } }
  }
}
