/*
 * Describes a scoreboard user by social network id, names, avatar and an is-me flag, and defines
 * equality on the social network id alone. All placeholder rows share one user model whose fields
 * are empty strings.
 */
using System;

namespace BRITEVEX.FriendScoreboard.API.Model
{
    public class FriendUserModel : IEquatable<FriendUserModel>
    {
        public readonly string SocialNetworkId;
        public readonly string FirstName;
        public readonly string LastName;
        public readonly bool IsMe;
        public readonly string UserAvatar;

        public FriendUserModel(string socialNetworkId, string firstName, string lastName, bool isMe, string userAvatar)
        {
            SocialNetworkId = socialNetworkId;
            FirstName = firstName;
            LastName = lastName;
            IsMe = isMe;
            UserAvatar = userAvatar;
        }

        /// <summary>
        /// Compares the ids ordinally and nothing else, so two models with the same id but
        /// different names are equal; two null ids are also equal.
        /// </summary>
        public bool Equals(FriendUserModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            return string.Equals(SocialNetworkId, other.SocialNetworkId);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so through this overload a derived instance
            // never equals a base one.
            if (obj.GetType() != GetType()) return false;
            return Equals((FriendUserModel) obj);
        }

        public override int GetHashCode()
        {
            // Hashes only the id to stay consistent with Equals; a null id hashes to 0.
            return SocialNetworkId != null ? SocialNetworkId.GetHashCode() : 0;
        }
    }

    public class AnonymousPlaceholderViewModel : ScoreboardEntryViewModelBase
    {
        /// <summary>
        /// One user model shared by every placeholder row.
        /// </summary>
        private static readonly FriendUserModel NoUserModel =
            new FriendUserModel(string.Empty, string.Empty, string.Empty, false, string.Empty);

        public AnonymousPlaceholderViewModel() : base(NoUserModel)
        {
        }
    }
}
