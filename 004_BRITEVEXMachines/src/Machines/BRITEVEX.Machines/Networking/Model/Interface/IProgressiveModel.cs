/*
 * Queries on progressives keyed by integer id, covering progress counts, activity, prize pools,
 * finish state and checkpoint triggers filtered by FeaturesType. Exist reports whether an id is
 * known, so a caller can check it before the other lookups.
 */
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.Model.Interface
{
    public interface IProgressiveModel
    {
        int GetProgressSize(int progressiveId);

        int GetProgressState(int progressiveId);

        bool IsActive(int progressiveId);

        bool IsNextActive(int progressiveId);

        int GetProgressDelta(int progressiveId);

        double GetProgressAccumulatedPrizePool(int progressiveId);

        /// <summary>
        /// Default interface method: the parameterless overload forwards id 0, so implementers get
        /// it without writing it and id 0 acts as the default progressive.
        /// </summary>
        double GetProgressAccumulatedPrizePool()
        {
            return GetProgressAccumulatedPrizePool(0);
        }

        bool IsProgressiveChangedProgress(int progressiveId, string featureTriggerType);

        bool IsProgressiveJustFinished(int progressiveId);

        bool IsProgressiveFilled(int progressiveId);

        IEnumerable<NreFeaturesTrigger> GetCheckpoints(int progressiveId, FeaturesType winTypeInCheckpoint);

        double GetAllWonPrizePool(int progressiveId);

        int GetProgressOnFinished(int progressiveId);

        bool Exist(int progressiveId);
    }
}
