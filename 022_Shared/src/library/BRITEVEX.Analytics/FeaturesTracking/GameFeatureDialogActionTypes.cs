namespace BRITEVEX.Analytics.FeaturesTracking
{
    public enum GameFeatureDialogActionTypes
    {
        Close,
        ActionOne,
        Share,
        CollectAndShare,
        ActionTwo,
        AutoClose,
        // value chosen: no file of the sources gives it (the toast's button tapped, TopWinNotificationController)
        Click,

        // the names LottoBonusFreeController gives its result's buttons: collect (the first action) and collect and share
        Collect = ActionOne,
        CollectAndSharing = CollectAndShare,

        // the names LottoBonusPremiumController gives its buttons: collect, close, and collect and share (as the free one's)
        CollectClick = ActionOne,
        CloseClick = Close,
        ShareClick = CollectAndShare
    }
}
