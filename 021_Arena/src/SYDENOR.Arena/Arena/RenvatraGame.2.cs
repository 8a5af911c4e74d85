using ContentSystem;
using SYDENOR.Common;
using SYDENOR.Common.Screen;

namespace BRITEVEX.Arena
{
    public partial class RenvatraGame
    {
        private readonly object _contentProviderLock = new object();
        private IContentProvider _contentProvider;
        private ScreenSettings _screenSettings;

        // The screen as the newer generation's services take it (Game.ScreenSettings): made on first use from what the game's
        // ScreenController was made from, the adapter's display mode and the resources' height (the package's scene.resolution).
        public ScreenSettings ScreenSettings => _screenSettings ?? (_screenSettings = new ScreenSettings(Platform.DefaultGraphicsAdapter.CurrentDisplayMode, ResourceManager.CoordinateSystemHeight));

        // The content folders of the app's asset package (the package the ResourceManager opens) by key ("DynamicConfig"),
        // as the newer generation's callers take them (StagesProvider lists the local stage configs); built on first use.
        public IContentProvider ContentProvider
        {
            get
            {
                lock (_contentProviderLock)
                {
                    if (_contentProvider == null)
                    {
                        var root = new ContentHierarchyBuilder(new ContentBuilder(this)).Build(ResourceManager.AssetStorage);
                        _contentProvider = new ContentSystem.ContentProvider(new ContentHierarchy(root));
                    }

                    return _contentProvider;
                }
            }
        }
    }
}
