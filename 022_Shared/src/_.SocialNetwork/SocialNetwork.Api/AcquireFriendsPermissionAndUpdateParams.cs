/*
 * Mutable bag of inputs: a source string, a stop token and a view context.
 */
using System.Threading;
using SYDENOR.Common.UI;

namespace BRITEVEX.Contracts.SocialNetwork
{
    public class AcquireFriendsPermissionAndUpdateParams
    {
        public string Source;
        public CancellationToken StopToken;
        public IViewContext ViewContext;
    }
}
