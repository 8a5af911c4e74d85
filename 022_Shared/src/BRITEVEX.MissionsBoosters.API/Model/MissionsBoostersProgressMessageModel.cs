/*
 * Progress message for a booster, holding challenge-rule progress, events count and target for a
 * lane, stamped with MessageTimestamp, which MissionsBoosterModel.UpdateProgress compares to skip
 * stale messages.
 */
using BRITEVEX.ChallengeRules.API;
using System.Collections.Generic;

namespace BRITEVEX.MissionsBoosters.API.Model
{
    public class MissionsBoostersProgressMessageModel : ChallengeRulesModel
    {
        public readonly long MessageTimestamp;
        
        /// <summary>
        /// Expression-bodied, so each access builds a new instance rather than sharing one.
        /// </summary>
        public static MissionsBoostersProgressMessageModel Empty => new MissionsBoostersProgressMessageModel(string.Empty, 0, 0, 0, 0);

        public MissionsBoostersProgressMessageModel(string laneId, long messageTimestamp, double progress, int eventsCount, double target) 
            : base(laneId, progress, eventsCount, target, new string[0], new Dictionary<string, double>())
        {
            MessageTimestamp = messageTimestamp;
        }
    }
}
