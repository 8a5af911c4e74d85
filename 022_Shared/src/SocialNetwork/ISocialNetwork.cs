/*
 * Network abstraction where callers probe optional capabilities with TryGetFeature and can fetch a
 * deferred app link.
 */
using System.Threading.Tasks;

namespace SocialNetwork
{
    public interface ISocialNetwork
    {
        bool TryGetFeature<T>(out T feature) where T : class;

        Task<string> GetDeferredAppLinkAsync();
    }
}
