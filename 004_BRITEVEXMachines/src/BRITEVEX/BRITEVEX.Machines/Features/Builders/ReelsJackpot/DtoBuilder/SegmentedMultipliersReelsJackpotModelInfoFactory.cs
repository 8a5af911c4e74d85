/*
 * Looks up the progressive jackpot multiplier for one jackpot at the player's current total bet by
 * querying the start-game trigger configuration twice and intersecting the results. GetMultiplier
 * first collects the progressive triggers tied to the jackpot id. It then finds the bet-range
 * trigger that matches the total bet and runs the same award-to-progressive chain from that range.
 * Only entries shared with the jackpot set are kept. All three helpers read
 * startGameConfig.ConfigTriggers, so it must be populated before the call.
 */
using System.Collections.Generic;
using System.Linq;
using SYDENOR.Common.Logging;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ReelsJackpot.Info;
using XLog;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot.DtoBuilder {
    public class SegmentedMultipliersReelsJackpotModelInfoFactory:ReelsJackpotModelInfoFactory {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(SegmentedMultipliersReelsJackpotModelInfoFactory));

        protected override double GetMultiplier(int jackpotId, IStartGameConfig startGameConfig, BetManager betManager) {
            if (startGameConfig == null) {
                Log.Fatal(LogCategory.Machine, "startGameConfig is null");
            }
            if (betManager == null) {
                Log.Fatal(LogCategory.Machine, "betManager is null");
            }
            var jackpotConfigs = GetJackpotConfigs(startGameConfig, jackpotId);
            // The bet range is taken from betManager.TotalBet at call time, so the multiplier
            // follows whatever bet is selected when this runs.
            var betRangeId = GetBetRangeId(startGameConfig, betManager.TotalBet);
            return GetMultiplierFromConfig(startGameConfig, jackpotConfigs, betRangeId);
        }

        /// <summary>
        /// Starts from triggers named PROGRESSIVE_FEATURE with the jackpot id, keeps the
        /// PROGRESSIVE_AWARD ones, resolves them against the full trigger list and keeps the
        /// PROGRESSIVE results.
        /// </summary>
        private IEnumerable<NreFeaturesTrigger> GetJackpotConfigs(IStartGameConfig startGameConfig, int jackpotId) {
            if (startGameConfig.ConfigTriggers == null) {
                Log.Fatal(LogCategory.Machine, "startGameConfig.ConfigTriggers is null");
            }
            return startGameConfig
                .ConfigTriggers
                .ByTrigger(@"PROGRESSIVE_FEATURE", jackpotId)
                .ByWinType(FeaturesType.PROGRESSIVE_AWARD)
                .GetFeatureTriggerWhereWinTypeIsTriggerType(startGameConfig.ConfigTriggers)
                .ByWinType(FeaturesType.PROGRESSIVE)
                ;
        }

        /// <summary>
        /// Picks the TOTAL_BET_RANGE trigger chosen by GetFeatureByFloorTotalBet for this total bet
        /// and returns its TriggerId, which GetMultiplierFromConfig uses as the range id.
        /// </summary>
        private int GetBetRangeId(IStartGameConfig startGameConfig, double totalBet) {
            return startGameConfig
                .ConfigTriggers
                .ByTriggerType(@"TOTAL_BET_RANGE")
                .GetMinTotalBetCollection()
                .GetFeatureByFloorTotalBet(totalBet)
                .TriggerId;
        }

        /// <summary>
        /// Only entries present in both the bet-range chain and jackpotConfigs survive the
        /// intersection, and First takes the first multiplier among them, so the configuration must
        /// yield at least one shared entry.
        /// </summary>
        private double GetMultiplierFromConfig(IStartGameConfig startGameConfig, IEnumerable<NreFeaturesTrigger> jackpotConfigs, int betRangeId) {
            if (jackpotConfigs == null) {
                Log.Fatal(LogCategory.Machine, "jackpotConfigs is null");
            }
            return startGameConfig
                .ConfigTriggers
                .ByTrigger(@"TOTAL_BET_RANGE", betRangeId)
                .ByWinType(FeaturesType.PROGRESSIVE_AWARD)
                .GetFeatureTriggerWhereWinTypeIsTriggerType(startGameConfig.ConfigTriggers)
                .ByWinType(FeaturesType.PROGRESSIVE)
                .GetIntersectionsByFeature(jackpotConfigs)
                .GetMultiplierValues()
                .First();
        }
    }
}
