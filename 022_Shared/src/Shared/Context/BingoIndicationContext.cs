/*
 * Bundles what bingo indication needs: a view context, a scene container node and a cancellation
 * token tied to disposal. All three are set once in the constructor and exposed read-only.
 */
using SYDENOR.Common.UI;
using System.Threading;
using Evtero.Scene.V3;

namespace BRITEVEX.SlotoCardsBingo.API.Context
{
    public class BingoIndicationContext
    {
        public BingoIndicationContext(IViewContext viewContext, ContainerNode container, CancellationToken disposeToken)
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
