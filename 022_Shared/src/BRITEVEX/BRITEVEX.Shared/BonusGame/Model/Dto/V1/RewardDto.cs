/*
 * One reward in a combination: type name, numeric value and free-form info.
 */
namespace BonusGame.Api.Model.Dto.V1
{
	public class RewardDto
	{
		public string type;
		public double value;
		public object info;
	}
}
