/*
 * Legacy collect reply: the shared bonus fields plus the resulting balance.
 */
namespace BRITEVEX.UserBonuses.API.Legacy.Dto
{
	public class CollectLegacyBonusResponse : LegacyBonusInfoBase
	{
		public double balance;
	}
}
