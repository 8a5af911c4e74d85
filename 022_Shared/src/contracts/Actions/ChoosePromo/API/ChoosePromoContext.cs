/*
 * Bundles what showing a choose-promo poll needs: view context, container node, poll parameters,
 * cancellation token, and whether the caller waits for the result, which defaults to true. Every
 * value is set once in the constructor and has no setter.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using System.Threading;

namespace BRITEVEX.ChoosePromo.API
{
    public class ChoosePromoContext : IChoosePromoContext
    {
        public ChoosePromoContext(
            IViewContext viewContext,
            ContainerNode canvas,
            ChoosePromoParams param,
            CancellationToken token,
            bool waitForResult = true)
        {
            WaitForResult = waitForResult;
            Param = param;
            Token = token;
            Canvas = canvas;
            Context = viewContext;
        }

        public bool WaitForResult { get; }
        public ContainerNode Canvas { get; }
        public ChoosePromoParams Param { get; }
        public IViewContext Context { get; }
        public CancellationToken Token { get; }
    }
}
