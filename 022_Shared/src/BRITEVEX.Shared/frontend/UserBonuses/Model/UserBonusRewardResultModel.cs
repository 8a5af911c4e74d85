/*
 * Outcome of one reward, with readonly fields. Success is a shared instance with status 0, the
 * code that CollectUserBonusResponseBuilder keeps.
 */
namespace BRITEVEX.UserBonuses.API.Model.UserBonuses
{
    public class UserBonusRewardResultModel
    {
        public readonly object Result;
        public readonly int StatusCode;

        public UserBonusRewardResultModel(object result, int statusCode)
        {
            Result = result;
            StatusCode = statusCode;
        }

        public static UserBonusRewardResultModel Success = new UserBonusRewardResultModel(new object(), 0);
    }
}
