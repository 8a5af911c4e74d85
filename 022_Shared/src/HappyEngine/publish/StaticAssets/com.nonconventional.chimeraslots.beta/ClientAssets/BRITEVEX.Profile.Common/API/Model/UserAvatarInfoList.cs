/*
 * Immutable wrapper around an array of avatar infos; Empty wraps a shared empty array.
 */
using Core.Utils;

namespace BRITEVEX.Profile.API.Model
{
    public class UserAvatarInfoList
    {
        public static readonly UserAvatarInfoList Empty = new UserAvatarInfoList(Array<UserAvatarInfo>.Empty);

        public UserAvatarInfoList(UserAvatarInfo[] userProfiles)
        {
            UserProfiles = userProfiles;
        }

        public UserAvatarInfo[] UserProfiles { get; }
    }
}
