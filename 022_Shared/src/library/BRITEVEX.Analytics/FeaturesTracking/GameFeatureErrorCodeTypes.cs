namespace BRITEVEX.Analytics.FeaturesTracking
{
    public enum GameFeatureErrorCodeTypes
    {
        Unknown,
        // the lotto bonus found no offer to show in game (LottoBonusControllerBase)
        NoOffersGeneratedIngame,
        // the client itself kept a dialog from showing (FriendScoreboardNotificationComponent: a toast it may not show now)
        Client,
    }
}
