/*
 * Base network whose features are whatever interfaces a subclass implements, because TryGetFeature
 * only casts this.
 */
using System.Threading.Tasks;

namespace SocialNetwork
{
    public class SocialNetworkBase : ISocialNetwork
    {
        public bool TryGetFeature<T>(out T feature) where T : class
        {
            feature = this as T;
            return feature != null;
        }

        public virtual Task<string> GetDeferredAppLinkAsync()
        {
            // The default completes at once with an empty string; subclasses may override it.
            return Task.FromResult(string.Empty);
        }
    }
}
