namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    /// <summary>When a group of executes is done: when all of them are, or when the first one is.</summary>
    public enum GroupWaitType
    {
        All,
        Any
    }
}
