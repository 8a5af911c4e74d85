/*
 * Groups an achievement's id and package id with its goal details.
 */
namespace BRITEVEX.Shared.API.Model.Achievements
{
    public class AchievementInfoDto
    {
        public long achievementId;
        public string packageId;
        public AchievementGoalDetailsDto[] goalInfoList;
    }
}
