/*
 * Plain data holder for one friend; ToString shows FullName and Id, and null fields print as empty
 * text.
 */
namespace Facebook.Common.Model
{
    public class FacebookFriend
    {
        public string FirstName;

        public string LastName;

        public string FullName;

        public string Id;

        public bool IsAppUser;

        public string PictureUrl;

        public override string ToString()
        {
            return string.Format("FacebookFriend {0} #{1}", FullName, Id);
        }
    }
}
