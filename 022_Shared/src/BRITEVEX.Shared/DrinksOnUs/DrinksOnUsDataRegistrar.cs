/*
 * On construction, registers DrinksOnUsBonusInfo as the payload type for the DRINKS_ON_US_BONUS
 * key under the Receive operation.
 */
using BRITEVEX.Bonuses.API.Models.DrinksOnUs;
using BRITEVEX.UserBonuses.API.Model;

namespace BRITEVEX.Shared.DrinksOnUs
{
	public class DrinksOnUsDataRegistrar : UserBonusDataRegistrar
	{
		public const string DrinksOnUsKey = "DRINKS_ON_US_BONUS";

		public DrinksOnUsDataRegistrar()
		{
			Register( DrinksOnUsKey, Operation.Receive, typeof( DrinksOnUsBonusInfo ) );
		}
	}
}
