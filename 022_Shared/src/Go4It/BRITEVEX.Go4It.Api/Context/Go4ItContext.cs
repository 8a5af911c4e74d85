/*
 * Two read-only context holders. One carries only a view context to satisfy IGo4ItContext, and the
 * other adds a scene container and a dispose token for indication views.
 */
using System.Threading;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Go4It.API.Context
{
    public class Go4ItContext : IGo4ItContext
    {
        public Go4ItContext(IViewContext viewContext)
        {
            ViewContext = viewContext;
        }

        public IViewContext ViewContext { get; }
    }

    /// <summary>
    /// All three values are set once in the constructor and exposed through get-only properties.
    /// </summary>
    public class Go4ItIndicationContext
    {
        public Go4ItIndicationContext(IViewContext viewContext, ContainerNode container, CancellationToken disposeToken)
        {
            ViewContext = viewContext;
            Container = container;
            DisposeToken = disposeToken;
        }

        public IViewContext ViewContext { get; }
        public ContainerNode Container { get; }
        public CancellationToken DisposeToken { get; }
    }
}
