/*
 * Holds the conditions attached to a goal, here a spin limit.
 */
namespace BRITEVEX.Shared.API.Model.Achievements
{
    public class AchievementsConditions
    {
        public long spinLimit;
    }
}
