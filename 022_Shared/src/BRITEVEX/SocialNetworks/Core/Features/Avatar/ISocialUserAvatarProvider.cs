/*
 * Declares an avatar URI delegate that takes a user, a width and a height, and a synchronous
 * avatar lookup by user id.
 */
using System.Threading.Tasks;
using BRITEVEX.Social.User;

namespace BRITEVEX.Social.Avatar
{
    public delegate Task<string> GetAvatarUri(IIdentifiedUser id, int width, int height);

    public interface ISocialUserAvatarProvider
    {
		string GetSocialUserAvatar(string userId);
    }
}
