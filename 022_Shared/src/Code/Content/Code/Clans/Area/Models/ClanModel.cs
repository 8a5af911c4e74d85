/*
 * Immutable clan view model built from a ClanDto plus values passed in already resolved: the logo,
 * type, minimum tier, the join state and a list position. Empty, ClanNotFound and WithError are
 * shared marker instances; IsEmpty and IsCorrect test them with ==, which this class does not
 * overload, so the test compares references and the markers stay distinct even though Empty and
 * ClanNotFound hold equal values. Equals, by contrast, compares field values, and CreationTsMs is
 * left out of both Equals and GetHashCode.
 */
using BRITEVEX.Clans.API.Model.Dto;
using BRITEVEX.Trs.API.Model.Loyalty;

namespace BRITEVEX.Clans.API.Model
{
	public class ClanModel
	{
		public readonly string Id;
		public readonly string Name;
		public readonly string Description;
		public readonly long CreationTsMs;
		public readonly int MemberCapacity;
		public readonly int MemberCount;
		public readonly ClanLogo Logo;
		public readonly ClanType Type;
		public readonly LoyaltyStatus MinTierToJoin;
		public readonly JoinClanState JoinState;
		public readonly int Position;

		public bool IsEmpty => this == Empty;

		public bool IsCorrect => this != Empty && this != ClanNotFound && this != WithError;

		/// <summary>
		/// Copies only the dto's id, texts, timestamp and counts; its type, avatarId and tier
		/// fields are ignored in favour of the arguments. dto must not be null.
		/// </summary>
		public ClanModel(ClanDto dto, ClanLogo logo, ClanType type, LoyaltyStatus minTierToJoin, JoinClanState joinState, int position = 0)
		{
			Id = dto.clanId;
			Name = dto.name;
			Description = dto.description;
			CreationTsMs = dto.createdTsMillis;
			MemberCapacity = dto.memberCapacity;
			MemberCount = dto.memberCount;
			Logo = logo;
			Type = type;
			MinTierToJoin = minTierToJoin;
			JoinState = joinState;
			Position = position;
		}

		/// <summary>
		/// Also true when capacity is 0, as for the marker instances built from a blank dto: 0
		/// &gt;= 0.
		/// </summary>
		public bool IsClanFull => MemberCount >= MemberCapacity;

		protected bool Equals(ClanModel other)
		{
			// Value comparison over every field except CreationTsMs, so two models that differ
			// only in creation time are equal.
			return string.Equals(Id, other.Id) && string.Equals(Name, other.Name) &&
			       string.Equals(Description, other.Description) && MemberCapacity == other.MemberCapacity &&
			       MemberCount == other.MemberCount && Equals(Logo, other.Logo) && Type == other.Type &&
			       MinTierToJoin == other.MinTierToJoin && JoinState == other.JoinState && Position == other.Position;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((ClanModel) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Uses the same fields as Equals, with enums cast to int, so equal models always
				// hash alike.
				var hashCode = Id != null ? Id.GetHashCode() : 0;
				hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Description != null ? Description.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ MemberCapacity;
				hashCode = (hashCode * 397) ^ MemberCount;
				hashCode = (hashCode * 397) ^ (Logo != null ? Logo.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (int) Type;
				hashCode = (hashCode * 397) ^ (int) MinTierToJoin;
				hashCode = (hashCode * 397) ^ (int) JoinState;
				hashCode = (hashCode * 397) ^ Position;
				return hashCode;
			}
		}

		/// <summary>
		/// Built from a blank ClanDto, so Id, Name and Description are null and both counts are 0.
		/// </summary>
		public static readonly ClanModel Empty = new ClanModel(new ClanDto(), ClanLogo.Empty, ClanType.Public,
			LoyaltyStatus.Bronze, JoinClanState.Available);

		public static readonly ClanModel ClanNotFound = new ClanModel(new ClanDto(), ClanLogo.Empty, ClanType.Public,
			LoyaltyStatus.Bronze, JoinClanState.Available);

		/// <summary>
		/// In value it differs from the other two markers only by JoinState Unknown.
		/// </summary>
		public static readonly ClanModel WithError = new ClanModel(new ClanDto(), ClanLogo.Empty, ClanType.Public,
			LoyaltyStatus.Bronze, JoinClanState.Unknown);
	}
}
