using Facebook.Common;

namespace Facebook.Common.Model
{
    public class FacebookUser
    {
        /// <summary>
        /// Gender
        /// </summary>
        public Gender Gender;
        
        /// <summary>
        /// Id
        /// </summary>
        public string Id;

        /// <summary>
        /// Access token for all requests
        /// </summary>
        public string AccessToken;

        /// <summary>
        /// Name
        /// </summary>
        public string Name;

        /// <summary>
        /// Firstname
        /// </summary>
        public string FirstName;

        /// <summary>
        /// Lastname
        /// </summary>
        public string LastName;
        
        /// <summary>
        /// Url to user picture
        /// </summary>
        public string UserPicUrl;

        /// <summary>
        /// Email
        /// </summary>
        public string Email;

        /// <summary>
        /// City
        /// </summary>
        public string City;

        /// <summary>
        /// Country
        /// </summary>
        public string Country;
        
        /// <summary>
        /// Number of friends with the app
        /// </summary>
        public int FriendsCount;

        /// <summary>
        /// Pages that the user liked
        /// </summary>
        public string[] LikedPages;

        /// <summary>
        /// Permissions the user has authorized
        /// </summary>
        public string[] Permissions;

        public override string ToString()
        {
            return string.Format("FacebookUser Username: {0}, Id: {1}, Permissions: {2}", Name, Id, string.Join(",", Permissions));
        }
    }
}
