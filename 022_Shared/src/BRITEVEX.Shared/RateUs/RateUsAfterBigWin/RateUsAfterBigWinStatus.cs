/*
 * Outcome of the rate-us flow after a big win. Shown and CancelledCountLimits follow implicitly as
 * 6 and 7.
 */
namespace BRITEVEX.Shared.RateUs.RateUsAfterBigWin
{
    public enum RateUsAfterBigWinStatus
    {
        RateConfirmed,
        RateDeclined,
        SurveyConfirmed,
        SurveyDeclined,
        NotShown,
        Closed,
        // values chosen
        Shown,
        CancelledCountLimits
    }
}
