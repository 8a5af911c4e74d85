/*
 * Builds a sorted map from progress coordinate to the game fields that apply once progress reaches
 * it, by matching the progressive's checkpoints to the MULTI_ENGINE triggers they fire.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.GameFieldsTranstition {
    public static class GameFieldTransitionUtils {
        public static SortedDictionary<int, NreGameFields> GetGameFieldsMapping(NreFeaturesTrigger[] configTriggers, int gameFieldsProgressiveId, int[] initialFreeSpinReels) {
            // Narrows the config triggers to MULTI_ENGINE ones reached through this progressive's
            // PROGRESSIVE trigger chain.
            var triggers = configTriggers
                .ByTrigger("PROGRESSIVE_FEATURE", gameFieldsProgressiveId)
                .ByWinType(FeaturesType.PROGRESSIVE)
                .GetFeatureTriggerWhereWinTypeIsTriggerType(configTriggers, null)
                .ByWinType(FeaturesType.MULTI_ENGINE)
                .ToArray();

            var checkpoints = triggers
                .GetFeatureTriggerWhereTriggerTypeIsWinType(configTriggers, null)
                .ByTrigger("PROGRESSIVE_FEATURE", gameFieldsProgressiveId)
                .GetValues<NreCheckpointInfo>(FeaturesType.PROGRESSIVE)
                .ToArray();

            var gameFieldsMapping = new SortedDictionary<int, NreGameFields>();

            // Key 0 is seeded first, so the map is never empty; a checkpoint at coordinate 0
            // overwrites it.
            gameFieldsMapping[0] = new NreGameFields {
                to = initialFreeSpinReels
            };

            foreach (var checkpointInfo in checkpoints) {
                var gameFieldsInfo = triggers.ByTrigger("CHECKPOINT", checkpointInfo.id)
                    .GetValues<NreGameFields>(FeaturesType.MULTI_ENGINE)
                    .FirstOrDefault();
                // Checkpoints that fire no MULTI_ENGINE trigger add no entry; if two share a
                // coordinate, the later one wins.
                if (gameFieldsInfo != null) {
                    gameFieldsMapping[checkpointInfo.coordinate] = gameFieldsInfo;
                }
            }
            return gameFieldsMapping;
        }
    }
}
