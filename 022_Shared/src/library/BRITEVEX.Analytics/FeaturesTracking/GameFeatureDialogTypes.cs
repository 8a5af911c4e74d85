namespace BRITEVEX.Analytics.FeaturesTracking
{
    public enum GameFeatureDialogTypes
    {
        LottoFreeResultsScreen = 0,
        LottoPremiumShuffle = 1,
        LottoPremiumRegularResult = 2,
        LottoPremiumSuperResult = 3,

        MysteryGiftIntroScreen = 0,
        MysteryGiftResultsScreen = 1,

        CollectiblesReceivedCards = 0,

        // value chosen: no file of the sources gives it (the daily lotto offer, LottoBonusControllerBase)
        DailyLotto = 4,
        // value chosen: no file of the sources gives it (the friend scoreboard's top-win toast, TopWinNotificationController)
        TopWinDialog = 5,
        // value chosen: no file of the sources gives it (the friend scoreboard's passing toast, FriendPassingNotificationController)
        FriendPassingDialog = 6,

        // the free lotto's result screen as LottoBonusFreeController names it
        LottoBonus = LottoFreeResultsScreen,

        // the friend scoreboard's toasts as the machines' FriendScoreboardNotificationComponent names them
        Topwin = TopWinDialog,
        FriendPass = FriendPassingDialog,

        // the premium lotto's screens as LottoBonusPremiumController names them: the shuffle, the super ball's result and the
        // regular result
        GrandGold = LottoPremiumShuffle,
        CollectGrandGold = LottoPremiumSuperResult,
        CollectButtonGrandGold = LottoPremiumRegularResult
    }
}
