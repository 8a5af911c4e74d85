/*
 * Holds one achievement goal's ids, rule, description, the user's state and the goal's target, and
 * is read from JSON through AchievementGoalDetailsConverter.
 */
using Newtonsoft.Json;
using BRITEVEX.Shared.API.Model.Achievements.Converter;

namespace BRITEVEX.Shared.API.Model.Achievements
{
    [JsonConverter(typeof(AchievementGoalDetailsConverter))]
    public class AchievementGoalDetailsDto
    {
        public long id;
        public string guid;
        public long ruleId;
        public string description;
        public UserState userState;
        public UserGoal goal;
    }
}
