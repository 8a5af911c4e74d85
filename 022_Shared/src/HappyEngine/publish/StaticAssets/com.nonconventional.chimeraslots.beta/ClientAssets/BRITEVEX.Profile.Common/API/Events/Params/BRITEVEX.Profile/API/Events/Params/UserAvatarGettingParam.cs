/*
 * Immutable avatar request for one user; the icon index and the social photo URL default to empty
 * strings when omitted.
 */
namespace BRITEVEX.Profile.API.Events.Params
{
    public class UserAvatarGettingParam
    {
        public UserAvatarGettingParam(string userId, string iconIdx = "", string socialPhotoUrl = "")
        {
            UserId = userId;
            IconIdx = iconIdx;
            SocialPhotoUrl = socialPhotoUrl;
        }

        public string UserId { get; }
        public string IconIdx { get; }
        public string SocialPhotoUrl { get; }
    }
}
