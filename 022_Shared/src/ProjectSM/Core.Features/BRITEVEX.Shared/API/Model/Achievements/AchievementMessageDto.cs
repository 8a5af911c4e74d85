/*
 * Carries an achievement update: its ids, achieved goal, status text, per-goal flags keyed by goal
 * id, and ts.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.API.Model.Achievements
{
    public class AchievementMessageDto
    {
        public long achievementId;
        public string packageId;
        public long achievedGoalId;
        public string status;
        public Dictionary<long, bool> goalStatuses;
        public long ts;
    }
}
