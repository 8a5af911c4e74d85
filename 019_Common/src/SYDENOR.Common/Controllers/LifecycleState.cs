/*
 * Lifecycle phases, with Undefined first so that it is the default value.
 */
namespace SYDENOR.Common.Controllers
{
    public enum LifecycleState
    {
        Undefined,
        Starting,
        Started,
        Stopping,
        Stopped,
    }
}
