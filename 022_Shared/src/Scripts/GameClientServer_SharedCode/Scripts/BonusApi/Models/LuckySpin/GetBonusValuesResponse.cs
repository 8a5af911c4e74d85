/*
 * Reply carrying a bonus id and an array of bonus values.
 */
namespace BRITEVEX.Bonuses.API.Models.LuckySpin
{
    public class GetBonusValuesResponse
    {
        public long bonusId;
        public double[] bonusValues;
    }
}
