/*
 * Async setup keyed by machine id, taking a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Components.EarlyInitialization
{
    public interface IEarlyInitialization
    {
        Task Initialize(int machineId, CancellationToken token);
    }
}
