/*
 * Implements the dynamic content registrar with empty methods, so registering or unregistering
 * content through it changes nothing and returns at once.
 */
using Evtero.Content;
using ContentSystem;
using XLog;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Logic
{
    public class FakeDynamicContentRegistrar : IDymanicContentRegistrar
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(FakeDynamicContentRegistrar));
        
        public void RegisterContent(string path, IHierarchicContentManager contentManager)
        {
        }

        public void UnregisterContent(string path, bool withChildren)
        {
        }
    }
}
