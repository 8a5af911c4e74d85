/*
 * Answers questions about a spin response for the clash features. It checks whether the response
 * is in clash free spin mode, whether it shows monster and hero icons together, which progress
 * resets it holds and whether the hero survived them. It also follows reset triggers through
 * checkpoints to their prize multipliers.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash
{
    public static class ClashFeatureHelper
    {
        public static bool IsClashFeature(SpinResponseEx currentResponse, int clashFreeSpinId)
        {
            return currentResponse.FreeSpinModeId == clashFreeSpinId;
        }

        /// <summary>
        /// Sums the from-values of every reset for the given ids. For example, resets from 5 and 7
        /// with maxProgressSize 15 give 12, so the hero is alive. No resets give 0, which counts as
        /// alive for any positive maximum.
        /// </summary>
        public static bool HeroIsWinner(SpinResponseEx currentResponse, int maxProgressSize, int[] progressiveIds)
        {
            var resetedMonsters = GetResetedMonsters(currentResponse, progressiveIds);
            var heroProgressValue = resetedMonsters.GetProgressResetValues().Sum(v => v.progressResetFrom);
            var heroIsAlive = heroProgressValue < maxProgressSize;
            return heroIsAlive;
        }

        public static IEnumerable<NreFeaturesTrigger> GetResetedMonsters(SpinResponseEx currentResponse,
            int[] progressiveIds)
        {
            return currentResponse
                .FeaturesTrigger
                .ByWinType(FeaturesType.PROGRESSIVE_RANDOM_TRANSITION_TO_K)
                .ByTargetType("PROGRESSIVE_FEATURE")
                .ByTriggerType("RESET_PROGRESS")
                .ByTargetIds(progressiveIds);
        }

        public static bool HasClashIcons(SpinResponseEx currentResponse, int[] monstersIcons, int[] heroIcons)
        {
            var hasClashIcons = currentResponse.Icons.ByIconIds(monstersIcons).Any();
            var hasHeroIcon = currentResponse.Icons.ByIconIds(heroIcons).Any();
            // False unless both a monster icon and a hero icon are present.
            return hasClashIcons && hasHeroIcon;
        }

        /// <summary>
        /// Chains three lookups: first reset targets, then checkpoint-set triggers whose trigger id
        /// is one of those targets, then multiplier-value triggers for those checkpoint ids. Each
        /// multiplier is scaled by the bet multiplier. Only the first step is materialized, so the
        /// rest are evaluated again on each enumeration.
        /// </summary>
        internal static IEnumerable<double> GetResetedPrizeMonsterValues(SpinResponseEx currentResponse, int[] resetProgressiveIdsForMultiplier)
        {
            var resetedParameters = currentResponse.FeaturesTrigger
                .ByWinType(FeaturesType.PROGRESSIVE_RANDOM_TRANSITION_TO_K)
                .ByTargetType("PROGRESSIVE_FEATURE")
                .ByTriggerType("RESET_PROGRESS")
                .ByTargetIds(resetProgressiveIdsForMultiplier)
                .Select(i => i.TargetId)
                .ToList();

            var checkpointValues = currentResponse.FeaturesTrigger
                .ByWinType(FeaturesType.PROGRESSIVE_SETS_CHECKPOINT_MULTIPLIER_SET)
                .ByTriggerIds(resetedParameters)
                .GetCheckpointValues()
                .Select(c => c.id);
                
            return currentResponse.FeaturesTrigger
                .ByWinType(FeaturesType.PROGRESSIVE_SETS_CHECKPOINT_MULTIPLIER_VALUE)
                .ByTriggerIds(checkpointValues)
                .GetMultiplierValues()
                .Select(m => m * currentResponse.Bet.MultiplierValue);
        }
    }
}
