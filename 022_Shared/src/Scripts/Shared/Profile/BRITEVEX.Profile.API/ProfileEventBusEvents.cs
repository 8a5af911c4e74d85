/*
 * Event name constants for the profile bus, covering opening, short profile lists, avatars,
 * character setting and save notices.
 */
namespace BRITEVEX.Profile.API.Events
{
    public static class ProfileEventBusEvents
    {

        public const string OpenProfile = "OpenProfile";
        public const string GetShortProfileList = "GetShortProfileList";

        public const string GetUsersAvatarList = "GetUsersAvatarList";
        public const string GetUserAvatar = "GetUserAvatarList";
        public const string SetCharacter = "SetCharacter";

        public const string ProfileSaved = "ProfileSaved";
    }
}
