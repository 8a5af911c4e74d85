/*
 * Converts the raw deserialized user and friend records into the model types FacebookUser and
 * FacebookFriend. Both conversions are extension methods. Each rejects a null record with
 * ArgumentNullException, and a missing nested wrapper falls back to zero, null or an empty array.
 */
using System;
using System.Linq;
using Facebook.Common.Model;

namespace Facebook.Common.DTO
{
    public static class DataExtensions
    {
        public static FacebookUser ToUser(this UserDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException("dto");
            }
            // Gender matches "male" or "female" ignoring case, and anything else becomes Unknown.
            // FriendsCount uses the summary total first, then the friend array length, then 0.
            // Permissions keep only entries whose status is "granted", and liked pages become an
            // array of page ids.
            return new FacebookUser
            {
                Name = dto.name,
                FirstName = dto.first_name,
                LastName = dto.last_name,
                Id = dto.id,
                Email = dto.email,
                Gender = string.Equals(dto.gender, "male", StringComparison.OrdinalIgnoreCase) ? Gender.Male : string.Equals(dto.gender, "female", StringComparison.OrdinalIgnoreCase) ? Gender.Female : Gender.Unknown,
                FriendsCount = dto.friends != null ? (dto.friends.summary != null ? dto.friends.summary.total_count : (dto.friends.data != null ? dto.friends.data.Length : 0)) : 0,
                Permissions = dto.permissions != null && dto.permissions.data != null ? dto.permissions.data.Where(p => p.status == PermissionDto.Granted).Select(p => p.permission).ToArray() : new string[0],
                LikedPages = dto.likes != null && dto.likes.data != null ? dto.likes.data.Select(l => l.id).ToArray() : new string[0]
            };
        }

        public static FacebookFriend ToFriend(this FriendDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException("dto");
            }
            var friend = new FacebookFriend
            {
                Id = dto.id,
                FullName = dto.name,
                FirstName = dto.first_name,
                LastName = dto.last_name,
                IsAppUser = dto.installed,
                PictureUrl = dto.picture != null && dto.picture.data != null ? dto.picture.data.url : null
            };
            // sometimes for no reason these are potentially missing
            if (dto.first_name == null && dto.last_name == null)
            {
                var parts = dto.name ?? string.Empty;
                // Splits at the first space only, so "Ann Marie Lee" gives first name "Ann" and
                // last name "Marie Lee". A name with no space becomes the first name, and the last
                // name stays null.
                var i = parts.IndexOf(' ');
                if (i != -1)
                {
                    friend.FirstName = parts.Substring(0, i);
                    friend.LastName = parts.Substring(i + 1);
                }
                else
                {
                    friend.FirstName = parts;
                }
            }
            return friend;
        }
    }
}
