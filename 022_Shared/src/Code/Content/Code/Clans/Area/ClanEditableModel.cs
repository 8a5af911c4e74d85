/*
 * Mutable set of clan fields, with every string starting empty instead of null and the minimum
 * join tier starting at Bronze.
 */
using BRITEVEX.Trs.API.Model.Loyalty;

namespace BRITEVEX.Clans.API.Model
{
    public class ClanEditableModel
    {
        public string Id = string.Empty;
        public string Name = string.Empty;
        public string ModerateName = string.Empty;
        public string Description = string.Empty;
        public string ModerateDescription = string.Empty;
        public string AvatarId = string.Empty;
        public ClanType Type;
        public LoyaltyStatus MinTierToJoin = LoyaltyStatus.Bronze;
        public bool IsCanceled;
        public int MemberCapacity;
        public int MemberCount;
    }
}
