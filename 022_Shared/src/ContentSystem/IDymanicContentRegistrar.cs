using Evtero.Content;

namespace ContentSystem
{
    // Registers the content of a downloaded asset bundle under its path so that scenes find it, and drops it
    // again when the bundle is removed or replaced (withChildren: also the bundles registered below the path).
    public interface IDymanicContentRegistrar
    {
        void RegisterContent(string path, IHierarchicContentManager contentManager);

        void UnregisterContent(string path, bool withChildren = true);
    }
}
