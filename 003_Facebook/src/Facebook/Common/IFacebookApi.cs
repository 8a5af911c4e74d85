using System.Threading;
using System.Threading.Tasks;

namespace Facebook.Common
{
    // Facebook's graph service as the status check reaches it: whether a session (user id, access token) is valid; an
    // unreachable service fails the task.
    public interface IFacebookApi
    {
        Task<bool> IsSessionValid(string userId, string accessToken, CancellationToken cancellationToken);
    }
}
