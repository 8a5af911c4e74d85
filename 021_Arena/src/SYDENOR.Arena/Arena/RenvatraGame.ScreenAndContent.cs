/*
 * Creates the game's screen settings and content provider lazily on first access and caches both.
 */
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

        /// <summary>
        /// Captured from the display mode on the first read and never refreshed afterwards.
        /// </summary>
        public ScreenSettings ScreenSettings => _screenSettings ?? (_screenSettings = new ScreenSettings(Platform.DefaultGraphicsAdapter.CurrentDisplayMode, ResourceManager.CoordinateSystemHeight));

        public IContentProvider ContentProvider
        {
            get
            {
                // The lock makes concurrent first reads build a single provider from the asset
                // storage.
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
