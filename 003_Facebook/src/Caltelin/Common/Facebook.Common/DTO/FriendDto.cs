/*
 * Holds one friend record as deserialized, including the installed flag and a wrapped picture
 * whose url ToFriend reads.
 */
namespace Facebook.Common.DTO
{
    // https://developers.facebook.com/docs/graph-api/reference/v2.2/friend
    public class FriendDto
    {
        public string first_name;
        public string last_name;
        public string name;
        public string id;
        public bool installed;
        public DataWrapperDto<PictureDataDto> picture;
    }

    public class PictureDataDto
    {
        public string url;
    }
}
