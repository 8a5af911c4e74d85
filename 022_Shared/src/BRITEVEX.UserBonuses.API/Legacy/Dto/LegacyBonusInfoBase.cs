/*
 * Fields shared by legacy listing entries and collect replies, read by the model builder.
 */
namespace BRITEVEX.UserBonuses.API.Legacy.Dto
{
	public class LegacyBonusInfoBase
	{
		public string bonusId;
		public string bonusType;
		public double bonusValue;
		public object bonusInfo;
	}
}
