/*
 * Async animation command given a placeholder node, a balance delta and a token for stopping it
 * early.
 */
using Evtero.Scene.V3;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.SecondCurrency.API
{
    public interface ISecondCurrencyFlyAnimationCommand
    {
        Task Execute(ContainerNode gemsIndicationPlaceholder, double gemsBalanceDelta, CancellationToken stopToken);
    }
}
