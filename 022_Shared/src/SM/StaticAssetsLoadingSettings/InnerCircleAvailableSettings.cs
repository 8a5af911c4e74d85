namespace SM.StaticAssetsLoadingSettings
{
    public class InnerCircleAvailableSettings : IInnerCircleAvailableSettings
    {
        public bool AssetsLoaded { get; set; }

        public bool IsAvailable => AssetsLoaded;
    }
}
