/*
 * Exposes a lifecycle's current state plus tasks for its start and its stop, so callers can await
 * either one.
 */
using System.Threading.Tasks;

namespace SYDENOR.Common.Controllers
{
    public interface ILifecycleStateAware
    {
        LifecycleState LifecycleState { get; }

        Task LifecycleStarted { get; }

        Task LifecycleStopped { get; }
    }
}
