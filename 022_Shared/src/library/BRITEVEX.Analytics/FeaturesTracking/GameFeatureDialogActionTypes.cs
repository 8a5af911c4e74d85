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

        // the names LottoBonusFreeController gives its result's buttons: collect (the first action) and collect and share
        Collect = ActionOne,
        CollectAndSharing = CollectAndShare
    }
}
