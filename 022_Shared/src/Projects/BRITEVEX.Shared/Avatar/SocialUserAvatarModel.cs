/*
 * Pairs a user with a function that resolves that user's avatar address for a requested width and
 * height; GetUserAvatarUri only forwards to that function.
 */
using System.Threading.Tasks;
using BRITEVEX.Social.User;

namespace BRITEVEX.Social.Avatar
{
    public class SocialUserAvatarModel
    {
        public static readonly SocialUserAvatarModel NoAvatarModel = new SocialUserAvatarModel();

        private readonly IIdentifiedUser _identifiedUser;
        private readonly GetAvatarUri _getAvatarUri;

        public SocialUserAvatarModel( IIdentifiedUser identifiedUser, GetAvatarUri getAvatarUri )
        {
            _identifiedUser = identifiedUser;
            _getAvatarUri = getAvatarUri;
        }

        private SocialUserAvatarModel()
        {
            // NoAvatarModel has no user; this function ignores its arguments and always completes
            // with an empty string, so the null user is never read.
            _getAvatarUri = ( id, width, height ) => Task.FromResult( string.Empty );
        }

        public Task<string> GetUserAvatarUri( int width, int height )
        {
            return _getAvatarUri( _identifiedUser, width, height );
        }
    }
}
