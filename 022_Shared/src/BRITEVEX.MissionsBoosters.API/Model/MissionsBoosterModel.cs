/*
 * Booster state built on ChallengeRulesModel, adding a fixed type and status, with no rule ids and
 * an empty value map passed to the base. UpdateProgress applies a progress message only when it is
 * newer than the last one applied and carries the same UniqueId.
 */
using BRITEVEX.ChallengeRules.API;
using System.Collections.Generic;

namespace BRITEVEX.MissionsBoosters.API.Model
{
    public class MissionsBoosterModel : ChallengeRulesModel
    {
        public readonly MissionBoostersType Type;
        public readonly MissionsBoostersBoosterStatus Status;
        public static readonly MissionsBoosterModel Empty = new MissionsBoosterModel(MissionBoostersType.Unknown, MissionsBoostersBoosterStatus.Unavailable, string.Empty, 0, 0, 0);

        private long _lastUpdateTimestamp;

        public MissionsBoosterModel(MissionBoostersType type, MissionsBoostersBoosterStatus status, string laneId, double progress, int eventsCount, double target)
            : base(laneId, progress, eventsCount, target, new string[0], new Dictionary<string, double>())
        {
            Type = type;
            Status = status;
        }

        public void UpdateProgress(MissionsBoostersProgressMessageModel progress)
        {
            // The stored timestamp starts at zero, so a message stamped 0 or lower is never
            // applied. Any equal or older timestamp is dropped, which means a stale or repeated
            // message is ignored.
            if (_lastUpdateTimestamp < progress.MessageTimestamp && progress.UniqueId == UniqueId)
            {
                _lastUpdateTimestamp = progress.MessageTimestamp;
                base.UpdateProgress(progress);
            }
        }
    }
}
