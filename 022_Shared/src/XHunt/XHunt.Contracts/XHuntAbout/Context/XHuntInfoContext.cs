/*
 * Context for XHunt info: hunt id stored as ChaseId, a force-update flag, and a token defaulting
 * to one that never cancels.
 */
using System.Threading;

namespace BRITEVEX.XHunt.Api.Context
{
    public class XHuntInfoContext : IXHuntInfoContext
    {
        public string ChaseId { get; }

        public bool ForceUpdate { get; }

        public CancellationToken Token { get; }


        public XHuntInfoContext(string huntId, bool forceUpdate, CancellationToken token = default(CancellationToken))
        {
            ChaseId = huntId;
            ForceUpdate = forceUpdate;
            Token = token;
        }
    }
}
