using ContentSystem;
using SYDENOR.Common;

namespace BRITEVEX.Arena
{
    public partial class RenvatraGame
    {
        private readonly object _contentProviderLock = new object();
        private IContentProvider _contentProvider;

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
