/*
 * Reads the state of progressives of one feature type (default "PROGRESSIVE_FEATURE") from a spin
 * response. Feature states of that type give each progressive's size, current progress, activity
 * flags and prize pool. Feature triggers aimed at or fired by that progressive give step deltas,
 * finish and reset events, and checkpoint prizes. Some methods combine others: IsProgressiveFilled
 * compares progress with size, and GetProgressOnFinished falls back to the size when no finish
 * happened.
 */
using System;
using System.Linq;
using Evtero.Dev;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Model.Interface;

namespace BRITEVEX.Machines.Networking.ExtensionModels
{
    public class ProgressiveModel : IProgressiveModel
    {
        private readonly SpinResponseEx _spinResponseEx;
        /// <summary>
        /// Used both to filter feature states and as the target type of triggers, so one instance
        /// covers a single progressive family.
        /// </summary>
        private readonly string _featureType;

        public ProgressiveModel(SpinResponseEx spinResponseEx, string featureType = "PROGRESSIVE_FEATURE")
        {
            _spinResponseEx = spinResponseEx;
            _featureType = featureType;
        }

        /// <summary>
        /// First throws when no state of this type and id exists, and the same holds for the
        /// progress and flag getters below. Exist can check beforehand.
        /// </summary>
        public int GetProgressSize(int progressiveId)
        {
            return _spinResponseEx.FeatureStates.Where(feature => feature.FeatureType == _featureType
														 && feature.FeatureId == progressiveId)
														.Select(feature => feature.GetFeatureStateValue<int>("PROGRESS_SIZE", Convert.ToInt32))
														.First();
        }

        public int GetProgressState(int progressiveId)
        {
            return _spinResponseEx.FeatureStates.Where(feature => feature.FeatureType == _featureType
														 && feature.FeatureId == progressiveId)
														.Select(feature => feature.GetFeatureStateValue<int>("PROGRESS", Convert.ToInt32))
														.First();
        }

        public bool IsActive(int progressiveId)
        {
            return _spinResponseEx.FeatureStates.Where(feature => feature.FeatureType == _featureType
														 && feature.FeatureId == progressiveId)
														.Select(feature => feature.GetFeatureStateValue<bool>("IS_ACTIVE", Convert.ToBoolean))
														.First();
        }

        public bool IsNextActive(int progressiveId)
        {
            return _spinResponseEx.FeatureStates.Where(feature => feature.FeatureType == _featureType
														 && feature.FeatureId == progressiveId)
														.Select(feature => feature.GetFeatureStateValue<bool>("NEXT_ACTIVE", Convert.ToBoolean))
														.First();
        }

        /// <summary>
        /// Adds up all ProgressStep values targeting the progressive. For example, steps 1 and 3
        /// give 4, and no steps give 0.
        /// </summary>
        public int GetProgressDelta(int progressiveId)
        {
            return _spinResponseEx.FeaturesTrigger.ByTarget(_featureType, progressiveId).ByWinType(FeaturesType.ProgressStep)
                .SelectMany(feature => feature.Values)
                .Select(Convert.ToInt32).Aggregate(0, ((total, nextValue) => total + nextValue));
        }

        /// <summary>
        /// Unlike the other state getters, this uses FirstOrDefault, so a missing state yields 0.0
        /// instead of throwing.
        /// </summary>
        public double GetProgressAccumulatedPrizePool(int progressiveId)
        {
            return _spinResponseEx.FeatureStates.Where(feature => feature.FeatureType == _featureType
			                                             && feature.FeatureId == progressiveId)
                .Select(feature => feature.GetFeatureStateValue<double>("PRIZE_POOL", Convert.ToDouble))
                .FirstOrDefault();
        }

        /// <summary>
        /// The extra trigger-type filter lets a caller ask whether one specific trigger source
        /// moved this progressive.
        /// </summary>
        public bool IsProgressiveChangedProgress(int progressiveId, string featureTriggerType)
        {
            return _spinResponseEx.FeaturesTrigger.ByTriggerType(featureTriggerType).ByTarget(_featureType, progressiveId).ByWinType(FeaturesType.ProgressStep).Any();
        }

        public bool IsProgressiveJustFinished(int progressiveId)
        {
            return _spinResponseEx.FeaturesTrigger.ByTarget(_featureType, progressiveId).ByWinType(FeaturesType.ProgressFinished).Any();
        }

        public bool IsProgressiveJustReseted(int progressiveId)
        {
            return _spinResponseEx.FeaturesTrigger.ByTarget(_featureType, progressiveId).ByWinType(FeaturesType.ProgressReset).Any();
        }

        /// <summary>
        /// Progress 10 with size 10 counts as filled. A missing state makes either lookup throw.
        /// </summary>
        public bool IsProgressiveFilled(int progressiveId)
        {
            return GetProgressState(progressiveId) >= GetProgressSize(progressiveId);
        }

        /// <summary>
        /// Takes the CheckpointsGroup triggers this progressive fired for the user and resolves
        /// them against the full trigger list through GetFeatureTriggerWhereWinTypeIsTriggerType.
        /// It then keeps only triggers of the requested win type.
        /// </summary>
        public System.Collections.Generic.IEnumerable<NreFeaturesTrigger> GetCheckpoints(int progressiveId, FeaturesType winTypeInCheckpoint)
        {
            return _spinResponseEx.FeaturesTrigger.ByTrigger(_featureType, progressiveId).ByTargetType("USER").ByWinType(FeaturesType.CheckpointsGroup).GetFeatureTriggerWhereWinTypeIsTriggerType(_spinResponseEx.FeaturesTrigger).ByWinType(winTypeInCheckpoint);
        }

        public double GetAllWonPrizePool(int progressiveId)
        {
            // Sums every Prize value across the checkpoints, giving 0 when there are none.
            return GetCheckpoints(progressiveId, FeaturesType.Prize).SelectMany(feature => feature.Values).Select(Convert.ToDouble).Sum();
        }

        /// <summary>
        /// When no finish event is present, it logs and returns the current size. Otherwise it
        /// returns the progress field of the first ProgressFinished value, or 0 if no value
        /// decodes.
        /// </summary>
        public int GetProgressOnFinished(int progressiveId)
        {
            if (!IsProgressiveJustFinished(progressiveId))
            {
                Log.Error(string.Format("Progressive '{0}' not just finished", progressiveId));
                return GetProgressSize(progressiveId);
            }

            return _spinResponseEx.FeaturesTrigger.ByTarget(_featureType, progressiveId)
                                  .GetValues<NreProgressFinishedInfo>(FeaturesType.ProgressFinished).Select(finishInfo => finishInfo.progress).FirstOrDefault();
        }

        public bool Exist(int progressiveId)
        {
            return _spinResponseEx.FeatureStates.Any(feature => feature.FeatureType == _featureType
			                                       && feature.FeatureId == progressiveId);
        }
    }
}
