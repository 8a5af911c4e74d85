/*
 * Authenticated "UPDATE_USER_INFO" request carrying profile fields; consent, gender, friend count
 * and like are ints.
 */
using BRITEVEX.Shared.API.Model;

namespace BRITEVEX.Shared.API
{
    public class UpdateUserInfoRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "UPDATE_USER_INFO";

        public string city;
        public string country;
        public string firstname;
        public string lastname;
        public string email;
        public int email_usage_authorized;
        public int gender;
        public int app_friends_count;
        public int like;
    }
}
