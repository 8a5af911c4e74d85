/*
 * Whether a group waits for every child or only the first.
 */
namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    public enum GroupWaitType
    {
        All,
        Any
    }
}
