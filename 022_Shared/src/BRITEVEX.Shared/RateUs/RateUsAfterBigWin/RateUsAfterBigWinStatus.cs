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
        // values chosen: no file of the sources gives them (RateUsAfterBigWinController: the popup is shown, or not
        // shown since the player closed the rate-us dialogs as often as the settings allow)
        Shown,
        CancelledCountLimits
    }
}
