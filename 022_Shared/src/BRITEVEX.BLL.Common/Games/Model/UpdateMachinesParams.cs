/*
 * Carries retry, timeout and filter options for a machine update. FilterIsEnabled starts true from
 * its initializer and changes only through the three-argument constructor, which chains to the
 * first one before overwriting it.
 */
namespace BRITEVEX.Games.API.Model
{
    public class UpdateMachinesParams
    {
        public readonly bool WithRetry;
        public readonly int TimeoutSeconds;
        public readonly bool FilterIsEnabled = true;

        public UpdateMachinesParams(bool withRetry, int timeoutSeconds)
        {
            WithRetry = withRetry;
            TimeoutSeconds = timeoutSeconds;
        }

        public UpdateMachinesParams(bool withRetry) : this(withRetry, 0)
        {
        }

        /// <summary>
        /// Two arguments such as (true, 5) bind to the (withRetry, timeoutSeconds) constructor,
        /// which needs no default value, so reaching this one takes a third argument or named
        /// arguments.
        /// </summary>
        public UpdateMachinesParams(bool filterIsEnabled, int machinesReceiveTimeoutSec, bool withRetry = false)
            : this(withRetry, machinesReceiveTimeoutSec)
        {
            FilterIsEnabled = filterIsEnabled;
        }
    }
}
