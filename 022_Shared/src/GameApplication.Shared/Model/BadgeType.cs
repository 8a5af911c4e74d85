/*
 * Holds two string constants that act as badge type keys.
 */
namespace BRITEVEX.Games.API.Model
{
	public class BadgeType
	{
		public const string NewContent = "new_content";
		public const string VipPremium = "vip_premium";
	}
}
