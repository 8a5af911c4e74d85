using System.Threading.Tasks;

namespace SocialNetwork
{
    // The social network the user is signed in with. What it can do beyond that (native dialogs, avatars,
    // re-authorization...) it offers as features, asked for by their interface.
    public interface ISocialNetwork
    {
        bool TryGetFeature<T>(out T feature) where T : class;

        // The app link the network kept for this install before the app was first opened (deferred deep link); empty if none.
        Task<string> GetDeferredAppLinkAsync();
    }
}
