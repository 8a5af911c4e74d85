using System;
using BRITEVEX.Missions.API.Models;

namespace BRITEVEX.Missions.API.Service
{
    public interface IMissionsProgressService
    {
        /// <summary>
        /// Invokes when any rule is progressed
        /// </summary>
        event Action<RuleProgressModel> MissionRuleProgressedEvent;

        /// <summary>
        /// Invokes when any rule is completed
        /// </summary>
        event Action<RuleProgressModel> MissionRuleCompleted;
    }
}
