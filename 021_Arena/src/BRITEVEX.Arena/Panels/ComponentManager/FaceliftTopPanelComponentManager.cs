/*
 * Initializes the injected top panel components, handing each one the container registered under
 * its key in _containers. A null or empty component collection does nothing, and a component whose
 * key has no container is skipped with an error log.
 */
using BRITEVEX.Arena.Panels.UI.Facelift;
using BRITEVEX.Shared.Arena.TopPanel;
using System.Collections.Generic;
using System.Linq;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.ComponentManager
{
    public class FaceliftTopPanelComponentManager
    {
        private readonly IEnumerable<ITopPanelComponent> _components;

        private readonly Dictionary<TopPanelComponentKey, ContainerNode> _containers = new Dictionary<TopPanelComponentKey, ContainerNode>();

        public FaceliftTopPanelComponentManager(IEnumerable<ITopPanelComponent> components)
        {
            _components = components;
        }

        public void InitializeComponents(IViewContext viewContext, FaceliftTopPanel topPanel)
        {
            if (_components == null || !_components.Any())
                return;

            foreach (var component in _components)
            {
                // A null result here means that no container is registered for this key.
                var container = _containers.GetWithDefault(component.Key);

                // The second argument is always passed as null.
                if (container != null)
                    component.Initialize(viewContext, null, container);
                else
                    Log.Error(LogCategory.Application, $"TopPanel container for {component.Key} isn't register.");
            }
        }

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("FaceliftTopPanelComponentManager");
    }
}
