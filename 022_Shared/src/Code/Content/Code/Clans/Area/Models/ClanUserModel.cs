/*
 * Immutable clan member entry holding a name, an id, an avatar URL, a role and an IsOwn flag.
 */
namespace BRITEVEX.Clans.API.Model
{
    public class ClanUserModel
    {
        public string Name { get; }
        public string Id { get; }
        public string AvatarUrl { get; }
        public ClanUserRole UserRole { get; }
        public bool IsOwn { get; }

        public ClanUserModel(
            string userName,
            string userId,
            string avatarLink,
            ClanUserRole userRole,
            bool isOwn = false)
        {
            Name = userName;
            Id = userId;
            // A null link becomes an empty string, so AvatarUrl is never null, while name and id
            // are stored as given.
            AvatarUrl = avatarLink ?? string.Empty;
            UserRole = userRole;
            IsOwn = isOwn;
        }
    }
}
