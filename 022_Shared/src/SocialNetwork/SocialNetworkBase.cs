using System.Threading.Tasks;

namespace SocialNetwork
{
    // The social network of a user signed in with none: it has the features its class implements (none here) and
    // no deferred app link. A network signing users in derives from it and implements its feature interfaces.
    public class SocialNetworkBase : ISocialNetwork
    {
        public bool TryGetFeature<T>(out T feature) where T : class
        {
            feature = this as T;
            return feature != null;
        }

        public virtual Task<string> GetDeferredAppLinkAsync()
        {
            return Task.FromResult(string.Empty);
        }
    }
}
