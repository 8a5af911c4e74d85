namespace SM.StaticAssetsLoadingSettings
{
    // Per logged-in session: set by the PRAS assets loader, read by the panels, overlays and Inner Circle actions.
    public class InnerCircleAvailableSettings : IInnerCircleAvailableSettings
    {
        public bool AssetsLoaded { get; set; }

        public bool IsAvailable => AssetsLoaded;
    }
}
