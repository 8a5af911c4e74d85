/*
 * Adds and removes content managers at slash-separated paths at run time; DynamicContentProvider
 * implements it.
 */
using Evtero.Content;

namespace ContentSystem
{
    public interface IDymanicContentRegistrar
    {
        void RegisterContent(string path, IHierarchicContentManager contentManager);

        void UnregisterContent(string path, bool withChildren = true);
    }
}
