/*
 * Reports progressive 0's current value, how far it is from the next checkpoint, and whether this
 * spin crossed a checkpoint. OnInitialize reads the config triggers once and keeps the checkpoint
 * coordinates as a sorted, de-duplicated list. Build depends on that list, because
 * CalculateNextCheckpoint scans it and it stays null until OnInitialize runs. On each spin, Build
 * derives the current and previous progress and finds the next checkpoint for each. It then stores
 * the resulting message in a static field and returns it.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ReactionExecutors;

namespace BRITEVEX.Machines.SlotEngine.Builders.Calavera
{
    public class CalaveraProgressiveDataBuilder : IArtBuilder
    {
        public const int ProgressiveId = 0;
        /// <summary>
        /// Static, so every instance of this class writes to and returns the same last-built
        /// message.
        /// </summary>
        private static IDataMessage _msg;
        /// <summary>
        /// Checkpoint coordinates in ascending order with no repeats. CalculateNextCheckpoint
        /// depends on this order to return the nearest checkpoint ahead.
        /// </summary>
        private List<int> _startGameCheckpointsInfo;
        


        public void OnInitialize(StartGameResponseEx startGameResponse)
        {
            _startGameCheckpointsInfo =
                GetCheckpointsInfoByProgresiveId(startGameResponse.ConfigTriggers, ProgressiveId);
        }

        public IDataMessage Build(SpinResponseEx response, SpinResponseEx prevResponse, IDataMessage resp)
        {
            CreateProgressiveModelDto(ProgressiveId, response);
            return _msg;
        }
        
        public IDataMessage CreateProgressiveModelDto(int progressiveId,
            SpinResponseEx currentResponse)
        {
            // Takes progressResetFrom from the first PROGRESSIVE_RESET trigger that targets 0, or
            // 0 when there is no such trigger.
            var intProgressReset = currentResponse
                .FeaturesTrigger
                .ByWinType(FeaturesType.PROGRESSIVE_RESET)
                .ByTargetIds(0)
                .GetProgressResetValues()
                .FirstOrDefault()?.progressResetFrom ?? 0; 
            // A nonzero reset value replaces the server's progress state as the current progress.
            // For example, a reset from 40 is reported as 40 even if the state has already dropped
            // back.
            var progressReset = intProgressReset != 0
                ? intProgressReset
                : currentResponse.Progressive.GetProgressState(progressiveId);
            // Progress before this spin. For example, a current progress of 12 with a delta of 4
            // gives a previous progress of 8.
            var progressPrevious = progressReset - currentResponse.Progressive.GetProgressDelta(progressiveId);
            var nextCheckpoint = CalculateNextCheckpoint(progressReset);
            var nextCheckpointFrom = CalculateNextCheckpoint(progressPrevious);
            // A -1 means there is no checkpoint ahead, and -1 is sent as is. Otherwise the value
            // is the distance to the checkpoint: with checkpoints [10, 25] and progress 7, the
            // next checkpoint is 10 and 3 items are left.
            var leftProgressToNextCheckpoint = nextCheckpoint == -1
                ? nextCheckpoint
                : nextCheckpoint - progressReset;
            // With checkpoints [10, 25], moving from 8 (next 10) to 12 (next 25) gives true.
            // Moving from 8 to 9 keeps the next checkpoint at 10 and gives false.
            bool isCheckpointJustReached = nextCheckpointFrom != nextCheckpoint;

            _msg = new Message(new Dictionary<string, object>
            {
                {"CurrentProgress", progressReset},
                {"ItemsLeftToNextCheckpoint", leftProgressToNextCheckpoint},
                {"IsCheckpointJustReached", isCheckpointJustReached},
            });
            return _msg;
        }
        
        /// <summary>
        /// Collects the coordinate of each user-targeted checkpoint of the given progressive. The
        /// linear IndexOf check drops repeated coordinates before the list is sorted ascending.
        /// </summary>
        private static List<int> GetCheckpointsInfoByProgresiveId(
            NreFeaturesTrigger[] configTriggers, int progressiveId)
        {
            var pairs = new List<int>();
            var targetCheckpoints =
                configTriggers
                    .ByTrigger(ServerFeatureType.PROGRESSIVE_FEATURE, progressiveId)
                    .ByTargetType(ServerTargetType.USER)
                    .GetCheckpointValues();
            foreach (var checkpoint in targetCheckpoints)
            {
                var awardCheckpointCoordinate = checkpoint.coordinate;
                
                if (pairs.IndexOf(awardCheckpointCoordinate) == -1)
                {
                    pairs.Add(awardCheckpointCoordinate);
                }
            }
            pairs.Sort();
            return pairs;
        }
        
        /// <summary>
        /// Returns the first checkpoint strictly greater than the progress, so a value equal to a
        /// checkpoint counts as passed. With [10, 25], an input of 10 gives 25, and 30 or an empty
        /// list gives -1.
        /// </summary>
        private int CalculateNextCheckpoint(int currentProgress)
        {
            for (var i = 0; i < _startGameCheckpointsInfo.Count; i++)
            {
                if (currentProgress < _startGameCheckpointsInfo[i])
                {
                    return _startGameCheckpointsInfo[i];
                }
            }

            return -1;
        }
    }
}
