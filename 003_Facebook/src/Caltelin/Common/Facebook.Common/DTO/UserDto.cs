/*
 * Deserialized user record whose friends, likes and permissions arrive as wrapped arrays. ToUser
 * reads only the friends summary count or the array length.
 */
namespace Facebook.Common.DTO
{
    public class UserDto
    {
        public string name;
        public string last_name;
        public string first_name;
        public string id;
        public string email;
        public string gender;
        public DataWrapperDto<object[]> friends;
        public DataWrapperDto<LikeDto[]> likes;
        public DataWrapperDto<PermissionDto[]> permissions;
    }

    public class LikeDto
    {
        public string id;
    }
}
