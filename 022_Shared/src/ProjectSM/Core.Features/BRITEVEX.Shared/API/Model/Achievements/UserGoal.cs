/*
 * Pairs a goal's numeric target with the conditions that apply to it.
 */
namespace BRITEVEX.Shared.API.Model.Achievements
{
    public class UserGoal
    {
        public double target;
        public AchievementsConditions conditions;
    }
}
