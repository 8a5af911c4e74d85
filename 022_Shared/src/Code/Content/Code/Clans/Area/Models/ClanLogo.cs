/*
 * Immutable clan logo: an id and three sized URLs, compared by value over all four strings. Equals
 * requires the exact same runtime type, and GetHashCode mixes the same four fields, so equal logos
 * hash alike and ClanModel's equality can rely on them.
 */
namespace BRITEVEX.Clans.API.Model
{
	public class ClanLogo
	{
		public readonly string Id;
		public readonly string SmallLogoUrl;
		public readonly string MediumLogoUrl;
		public readonly string BigLogoUrl;

		public ClanLogo(string id, string smallLogoUrl, string mediumLogoUrl, string bigLogoUrl)
		{
			Id = id;
			SmallLogoUrl = smallLogoUrl;
			MediumLogoUrl = mediumLogoUrl;
			BigLogoUrl = bigLogoUrl;
		}

		protected bool Equals(ClanLogo other)
		{
			return string.Equals(Id, other.Id) && string.Equals(SmallLogoUrl, other.SmallLogoUrl) &&
			       string.Equals(MediumLogoUrl, other.MediumLogoUrl) && string.Equals(BigLogoUrl, other.BigLogoUrl);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Exact type match, so an instance of a subclass never equals a base instance, even
			// with equal fields.
			if (obj.GetType() != GetType()) return false;
			return Equals((ClanLogo) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// A null string hashes as 0; each later step multiplies by 397 and XORs in the
				// next field, wrapping on overflow inside unchecked.
				var hashCode = Id != null ? Id.GetHashCode() : 0;
				hashCode = (hashCode * 397) ^ (SmallLogoUrl != null ? SmallLogoUrl.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (MediumLogoUrl != null ? MediumLogoUrl.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (BigLogoUrl != null ? BigLogoUrl.GetHashCode() : 0);
				return hashCode;
			}
		}

		/// <summary>
		/// Holds empty strings, not nulls, so it equals any other logo built from four empty
		/// strings.
		/// </summary>
		public static readonly ClanLogo Empty = new ClanLogo(string.Empty, string.Empty, string.Empty, string.Empty);
	}
}
