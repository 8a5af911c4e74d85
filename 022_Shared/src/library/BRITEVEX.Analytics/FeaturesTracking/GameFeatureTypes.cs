namespace BRITEVEX.Analytics.FeaturesTracking
{
    public enum GameFeatureTypes
    {
        LottoBonusPremium = 1,
        MysteryGift = 2,
        Collectibles = 204,
        // value chosen: no file of the sources gives it (the lotto bonus offers, LottoBonusControllerBase)
        SpecialOffer = 205,
        // value chosen: no file of the sources gives it (the friend scoreboard's toasts, TopWin/FriendPassingNotificationController)
        FriendsScoreboardNotification = 206,
        // value chosen: no file of the sources gives it (the machine's friend scoreboard toasts, logged in the
        // transaction funnel by FriendScoreboardNotificationComponent)
        Bank = 207,
    }
}
