using System.Threading.Tasks;

namespace SYDENOR.Common.Controllers
{
    /// <summary>Something that starts and stops (a controller), telling where it is and when it got there.</summary>
    public interface ILifecycleStateAware
    {
        LifecycleState LifecycleState { get; }

        Task LifecycleStarted { get; }

        Task LifecycleStopped { get; }
    }
}
