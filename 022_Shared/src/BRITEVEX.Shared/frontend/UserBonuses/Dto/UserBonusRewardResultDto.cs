/*
 * Reward outcome; the builder keeps only units whose statusCode is 0.
 */
namespace BRITEVEX.UserBonuses.API.Frontend.Dto
{
    public class UserBonusRewardResultDto
    {
        public object result;
        public int statusCode;
    }
}
