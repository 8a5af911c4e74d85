/*
 * Request parameters whose token defaults to None, so it never cancels unless replaced.
 */
using System.Threading;

namespace BRITEVEX.EventBusExtensions.Params {
    public class GetActiveBoosterParams {
        public CancellationToken Token = CancellationToken.None;
    }
}
