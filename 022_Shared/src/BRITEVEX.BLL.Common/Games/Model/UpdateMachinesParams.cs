namespace BRITEVEX.Games.API.Model
{
    public class UpdateMachinesParams
    {
        public readonly bool WithRetry;
        public readonly int TimeoutSeconds;
        // Whether the server lists only the enabled machines (the newer form FavoritesService calls names it; true unless said).
        public readonly bool FilterIsEnabled = true;

        public UpdateMachinesParams(bool withRetry, int timeoutSeconds)
        {
            WithRetry = withRetry;
            TimeoutSeconds = timeoutSeconds;
        }

        /// <summary>The callers' form without a timeout (CreateGameRepositoryExtender): no timeout of its own (0).</summary>
        public UpdateMachinesParams(bool withRetry) : this(withRetry, 0)
        {
        }

        // The newer form: the enabled-machines filter and the time to wait for the machines' list.
        public UpdateMachinesParams(bool filterIsEnabled, int machinesReceiveTimeoutSec, bool withRetry = false)
            : this(withRetry, machinesReceiveTimeoutSec)
        {
            FilterIsEnabled = filterIsEnabled;
        }
    }
}
