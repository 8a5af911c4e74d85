/*
 * Builds the user's display name from the app's name template, replacing %first and %last with the
 * profile's names. Without a profile it returns an empty string. A null name removes its
 * placeholder, as String.Replace does.
 */
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.Common.Model {

public static class SocialInfoExtensions {
    public static string GetSocialUserName(this GameSession session, ISocialNetworkProfileProvider profileProvider) {
        var name = string.Empty;
        if (profileProvider.NetworkProfile != null) {
            var firstName = profileProvider.NetworkProfile.FirstName;
            var lastName = profileProvider.NetworkProfile.LastName;
            name = AppResources.SocialUserNameTemplate;
            name = name.Replace("%first", firstName);
            name = name.Replace("%last", lastName);
        }
        return name;
    }
}

}
