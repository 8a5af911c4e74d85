/*
 * Holds a set of clan statuses and answers queries over them with LINQ: whether any status is In,
 * which clan is active, and the join state for a given clan id. Each query scans the array in
 * order, so with several In entries the first one wins. Equality compares array references, not
 * contents.
 */
using System.Linq;

namespace BRITEVEX.Clans.API.Model
{
    public class UserClanStatusesModel
    {
        /// <summary>
        /// Must not be null: Any and FirstOrDefault throw ArgumentNullException on a null source.
        /// </summary>
        private readonly ClanStatusModel[] _clanStatuses;

        public ClanStatusModel[] ClanStatuses => _clanStatuses;

        public UserClanStatusesModel(ClanStatusModel[] clanStatusesDto)
        {
            _clanStatuses = clanStatusesDto;
        }
        
        public static UserClanStatusesModel Empty = new UserClanStatusesModel(new ClanStatusModel[0]);
        public static UserClanStatusesModel WithError = new UserClanStatusesModel(new ClanStatusModel[0]);

        public bool IsInClan()
        {
            return _clanStatuses.Any(i => i.Status == ClanStatus.In);
        }
        
        public ClanStatusModel GetActiveUserClan()
        {
            // Falls back to ClanStatusModel.Empty instead of null, so callers can read ClanId
            // straight away.
            return _clanStatuses.FirstOrDefault(i => i.Status == ClanStatus.In) ?? ClanStatusModel.Empty;
        }
        
        /// <summary>
        /// Joined beats Requested: for clan A, [(A, Requested), (A, In)] gives Joined, [(A,
        /// Requested)] gives Requested, and no entry for A (or only other statuses) gives
        /// Available.
        /// </summary>
        public JoinClanState GetJoinClanState(string clanId)
        {
            if (_clanStatuses.FirstOrDefault(i => i.ClanId == clanId && i.Status == ClanStatus.In) != null)
            {
                return JoinClanState.Joined;
            }

            if (_clanStatuses.FirstOrDefault(i => i.ClanId == clanId && i.Status == ClanStatus.Requested) == null)
            {
                return JoinClanState.Available;
            }

            return JoinClanState.Requested;
        }
        
        protected bool Equals(UserClanStatusesModel other)
        {
            // object.Equals on arrays compares references, so two models with equal but separate
            // arrays are not equal.
            return Equals(_clanStatuses, other._clanStatuses);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((UserClanStatusesModel) obj);
        }

        public override int GetHashCode()
        {
           if (_clanStatuses == null)
            {
                return 0;
            }
            // An array's hash is its reference hash, which matches the reference-based Equals.
            return _clanStatuses.GetHashCode();
        }
    }
}
