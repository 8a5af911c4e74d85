namespace BRITEVEX.Analytics.FeaturesTracking
{
    public enum GameFeatureDialogActionTypes
    {
        Close,
        ActionOne,
        Share,
        CollectAndShare,
        ActionTwo,
        AutoClose
    }
}
