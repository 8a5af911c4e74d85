/*
 * View contract with awaitable enter and exit transitions, each taking an optional cancellation
 * token and an untyped tag object.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.LevelRushRally.API.ViewContracts
{
    public interface ITransitionableView
    {
        Task PlayEnter(CancellationToken cancellationToken = default(CancellationToken), object tag = null);

        Task PlayExit(CancellationToken cancellationToken = default(CancellationToken), object tag = null);
    }
}
