/*
 * Immutable record of a clan id with a status and a role in that clan, compared by value over all
 * three. Equals demands the same runtime type, and GetHashCode mixes the id hash (0 for null) with
 * both enums cast to int, using the multiplier 397.
 */
using BRITEVEX.Trs.API.Model.Loyalty;

namespace BRITEVEX.Clans.API.Model
{
    public class ClanStatusModel
    {
        public string ClanId { get; }
        public ClanStatus Status { get; }
        public ClanUserRole UserRole { get; }

        public ClanStatusModel(string clanId, ClanStatus status, ClanUserRole userRole)
        {
            ClanId = clanId;
            Status = status;
            UserRole = userRole;
        }

        protected bool Equals(ClanStatusModel other)
        {
            return string.Equals(ClanId, other.ClanId) && Status == other.Status && UserRole == other.UserRole;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ClanStatusModel) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = ClanId != null ? ClanId.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (int) Status;
                hashCode = (hashCode * 397) ^ (int) UserRole;
                return hashCode;
            }
        }
        
        
        /// <summary>
        /// Returned by UserClanStatusesModel.GetActiveUserClan when no status is In, so that caller
        /// gets a non-null result.
        /// </summary>
        public static readonly ClanStatusModel Empty =
            new ClanStatusModel(string.Empty, ClanStatus.Unknown, ClanUserRole.Guest);
    }
}
