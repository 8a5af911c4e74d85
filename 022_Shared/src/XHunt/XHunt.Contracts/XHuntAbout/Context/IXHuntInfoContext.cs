/*
 * Inputs for fetching a chase: its id, a force-update flag and a cancellation token.
 */
using System.Threading;

namespace BRITEVEX.XHunt.Api.Context
{
    public interface IXHuntInfoContext
    {
        string ChaseId { get; }

        bool ForceUpdate { get; }

        CancellationToken Token { get; }
    }
}
