/*
 * Serves five progressives, ids 3 to 7. OnInitialize pairs each user checkpoint's coordinate with
 * the multiplier threshold of the matching checkpoint trigger. Build picks the progressive from
 * the free-spin mode, treating -1 as mode 0. CreateProgressiveModelDto uses the first and last
 * pairs as the mission and extra-mission limits, scales their thresholds by the bet, and takes
 * those prizes out of the free-spins win. The message is stored in a static field shared by all
 * instances and then returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract;

namespace BRITEVEX.Machines.SlotEngine.Builders.IndianEagleDataBuilders
{
    public class IndianEagleProgressiveDataBuilder : IArtBuilder
    {
        public static readonly int[] ProgressiveIds = { 3, 4, 5, 6, 7 };
        /// <summary>
        /// Mode ids 0 to 4 map to progressives 3 to 7. Any other mode makes the indexer in Build
        /// throw KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<int, int> ProgressiveByModeId = 
            new Dictionary<int, int> {{0, 3}, {1, 4}, {2, 5}, {3, 6}, {4, 7}};
        /// <summary>
        /// Keyed by progressive id. Each list keeps the order in which the config yields the
        /// checkpoints and is not sorted.
        /// </summary>
        private Dictionary<int, List<Tuple<int, double>>> _allProgressivesInitData;
        private static IDataMessage _msg;

        public void OnInitialize(StartGameResponseEx startGameResponse)
        {
            _allProgressivesInitData = new Dictionary<int, List<Tuple<int, double>>>();
            foreach (int progressiveId in ProgressiveIds)
            {
                _allProgressivesInitData[progressiveId] = 
                    GetMultipleirForCheckpointByProgresiveId(startGameResponse.ConfigTriggers, progressiveId);
            }
        }

        public IDataMessage Build(SpinResponseEx response, SpinResponseEx prevResponse, IDataMessage resp)
        {
            int freeSpinModeId = response.FreeSpinModeId;
            
            // -1 means there is no free-spin mode, so it falls back to mode 0, which is
            // progressive 3.
            if (freeSpinModeId == -1) freeSpinModeId = 0;
            
            int progressiveId = ProgressiveByModeId[freeSpinModeId];
            
            CreateProgressiveModelDto(
                progressiveId, 
                response, 
                prevResponse, 
                _allProgressivesInitData[progressiveId]);

            return _msg;
        }
        
        public static IDataMessage CreateProgressiveModelDto(int progressiveId,
            SpinResponseEx currentResponse,
            SpinResponseEx previousResponse,
            List<Tuple<int, double>> initProgressData)
        {
            int currentProgress = currentResponse.Progressive.GetProgressState(progressiveId);
            // With no previous response, the previous progress is 0.
            int previousProgress = previousResponse?.Progressive.GetProgressState(progressiveId) ?? 0;

            // The first and last pairs define the mission and extra-mission limits. With a single
            // checkpoint both are the same pair, and an empty list makes First throw.
            int missionAwardLimit = initProgressData.First().Item1;
            int missionPrizeLimit = initProgressData.Last().Item1;
            // Example with bet 2, multiplier 5 and thresholds 3 and 10: the mission prize is 30
            // and the extra-mission prize is 100.
            double missionPrize = currentResponse.Bet.BetValue * currentResponse.Bet.MultiplierValue *
                                  initProgressData.First().Item2;
            double prizeExtraMission = currentResponse.Bet.BetValue * currentResponse.Bet.MultiplierValue *
                                       initProgressData.Last().Item2;
            // The extra prize counts only when progress is strictly above the last coordinate.
            // Progress equal to that coordinate gives 0.
            double extraMissionPrize = currentProgress > missionPrizeLimit ? prizeExtraMission : 0;

            double fsWinAmount = currentResponse.FreeSpinsAmount +
                                 currentResponse
                                     .InitialFsWinAmount;
            // Continuing the example, with 500 in total and the extra mission won, the remaining
            // win is 500 - 30 - 100 = 370.
            double fsWin = fsWinAmount - missionPrize - extraMissionPrize;

            
            _msg = new Message(new Dictionary<string, object>
            {
                { "CurrentProgress", currentProgress },
                { "PreviousProgress", previousProgress },
                { "MissionIconsCount", missionAwardLimit },
                { "ExtraMissionIconsCount", missionPrizeLimit },
                { "MissionPrize", missionPrize },
                { "ExtraMissionPrize", prizeExtraMission },
                { "ExtraMissionPrizeWon", extraMissionPrize },
                { "FsWinAmount", fsWinAmount },
                { "FsWin", fsWin },
                { "ExtraEagles", missionPrizeLimit },
                { "ExtraPrize", prizeExtraMission }
            });
            return _msg;
        }
        
        /// <summary>
        /// For each user checkpoint of the progressive, looks up the CHECKPOINT trigger whose
        /// TriggerId equals the checkpoint id and takes its first MULTIPLIER_THRESHOLD value. First
        /// throws when no such trigger or value exists.
        /// </summary>
        public static List<Tuple<int, double>> GetMultipleirForCheckpointByProgresiveId(NreFeaturesTrigger[] configTriggers, int progressiveId)
        {
            var pairs = new List<Tuple<int, double>>();
            var targetCheckpoints =
                configTriggers
                    .Where(trigger => trigger.TriggerType == ServerFeatureType.PROGRESSIVE_FEATURE &&
                                      trigger.TriggerId == progressiveId)
                    .Where(trigger => trigger.TargetType == ServerTargetType.USER)
                    .GetValues<NreCheckpointInfo>(FeaturesType.CHECKPOINT);
            foreach (var checkpoint in targetCheckpoints)
            {
                var awardCheckpointCoordinate = checkpoint.coordinate;
                
                var multiplierThresholdValue =
                        configTriggers.Where(trigger =>
                            trigger.TriggerType == ServerFeatureType.CHECKPOINT && trigger.TriggerId == checkpoint.id)
                    .GetValues<double>(FeaturesType.MULTIPLIER_THRESHOLD)
                    .First();
                pairs.Add(new Tuple<int, double>(awardCheckpointCoordinate, multiplierThresholdValue));
            }
            return pairs;
        }
    }
}
