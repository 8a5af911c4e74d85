namespace SM.StaticAssetsLoadingSettings
{
    // Whether the Inner Circle (PRAS) features may show: its remote asset package must have loaded first.
    public interface IInnerCircleAvailableSettings
    {
        bool AssetsLoaded { get; set; }

        bool IsAvailable { get; }
    }
}
