/*
 * Context passed to promo-choice code: a canvas node, parameters, a view context and a
 * cancellation token.
 */
using SYDENOR.Common.UI;
using System.Threading;
using Evtero.Scene.V3;

namespace BRITEVEX.ChoosePromo.API
{
    public interface IChoosePromoContext
    {
        ContainerNode Canvas { get; }

	    ChoosePromoParams Param { get; }

        IViewContext Context { get; }

        CancellationToken Token { get; }
    }
}
