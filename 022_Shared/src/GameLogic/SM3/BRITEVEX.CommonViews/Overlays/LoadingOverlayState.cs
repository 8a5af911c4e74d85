/*
 * Names two loading overlay states; DefaultRock and DisabledIC are aliases sharing the values 0
 * and 1 of Regular and InnerCircle.
 */
namespace BRITEVEX.CommonViews.Overlays
{
    public enum LoadingOverlayState
    {
        Regular,
        InnerCircle,

        DefaultRock = Regular,
        DisabledIC = InnerCircle,
    }
}
