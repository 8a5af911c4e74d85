/*
 * Asynchronously checks whether a user's access token still gives a valid session.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Facebook.Common
{
    public interface IFacebookApi
    {
        Task<bool> IsSessionValid(string userId, string accessToken, CancellationToken cancellationToken);
    }
}
