namespace BRITEVEX.CommonViews.Overlays
{
    public enum LoadingOverlayState
    {
        Regular,
        InnerCircle,

        // the newer SegmentedOverlayFactory names the two states so
        DefaultRock = Regular,
        DisabledIC = InnerCircle,
    }
}
