using System.Threading;

namespace BRITEVEX.XHunt.Api.Context
{
    // An X-Hunt info request: the chase asked about, whether the cached info is refreshed, and the token that stops it.
    public interface IXHuntInfoContext
    {
        string ChaseId { get; }

        bool ForceUpdate { get; }

        CancellationToken Token { get; }
    }
}
