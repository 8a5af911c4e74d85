namespace BRITEVEX.TextResources
{
  // The SlotoClub bet tooltip's text over the bottom panel (SlotoClubBetTooltip: the least bet that earns club points).
  public static partial class AppResources
  {
    public static string SlotoClubBetTooltipField { get { return "SlotoClubBetTooltip"; } }

    public static string SlotoClubBetTooltip { get { return TranslateString(SlotoClubBetTooltipField); } }
  }
}
