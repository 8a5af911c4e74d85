/*
 * One feature of a combination: its id and whether it matched.
 */
namespace BonusGame.Api.Model.Dto.V1
{
	public class FeaturesDto
	{
		public int id;
		public bool matched;
	}
}
