using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.Messaging
{
    /// <summary>
    /// Executor of relogin request in response to Unauthorized error from server
    /// </summary>
    public interface IMessagingReloginExecutor
    {
        Task<ReloginResult> Relogin(MessagingUnauthorizedException unauthorizedException, CancellationToken cancellationToken);
    }
}
