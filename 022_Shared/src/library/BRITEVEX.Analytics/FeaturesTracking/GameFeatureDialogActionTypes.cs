/*
 * Dialog action codes: Close through Click take 0 to 6, and the later names are aliases, e.g.
 * Collect and CollectClick are both ActionOne, which is 1.
 */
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
        // value chosen
        Click,
        Collect = ActionOne,
        CollectAndSharing = CollectAndShare,
        CollectClick = ActionOne,
        CloseClick = Close,
        ShareClick = CollectAndShare
    }
}
