namespace BRITEVEX.Games.API.Model
{
    public class UpdateMachinesParams
    {
        public readonly bool WithRetry;
        public readonly int TimeoutSeconds;

        public UpdateMachinesParams(bool withRetry, int timeoutSeconds)
        {
            WithRetry = withRetry;
            TimeoutSeconds = timeoutSeconds;
        }

        /// <summary>The callers' form without a timeout (CreateGameRepositoryExtender): no timeout of its own (0).</summary>
        public UpdateMachinesParams(bool withRetry) : this(withRetry, 0)
        {
        }
    }
}
