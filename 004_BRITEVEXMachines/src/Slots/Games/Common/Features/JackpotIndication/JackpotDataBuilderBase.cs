/*
 * Base for jackpot data builders, with helpers that compute the total bet and extract jackpot wins
 * from server feature triggers. GetWinCheckpoints takes the USER-targeted PROGRESSIVE_FEATURE
 * triggers of a jackpot and their checkpoint values at one coordinate. It then returns the
 * CHECKPOINT triggers with those ids. GetWin sums values from those triggers, and the TryGet
 * methods pick the first of one win type.
 */
using System;
using System.Linq;
using Core.Utils;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication
{
    using Bet = BRITEVEX.Machines.Networking.Model.Bet;

    public abstract class JackpotDataBuilderBase : FeatureDataBuilderBase
    {
        protected double GetTotalBet(Bet bet)
        {
            // Example: BetValue 0.5, 20 lines and multiplier 2 give a total bet of 20.
            return bet.BetValue * bet.Lines * bet.MultiplierValue;
        }

        protected System.Collections.Generic.IEnumerable<NreFeaturesTrigger> GetWinCheckpoints(NreFeaturesTrigger[] features,
            int jackpotId, int coordinate)
        {
            // Starts empty, so callers receive an empty sequence when no checkpoint matches the
            // coordinate.
            System.Collections.Generic.IEnumerable<NreFeaturesTrigger> winTriggers = Array<NreFeaturesTrigger>.Empty;

            // A deferred LINQ query: Any() and the later filter each re-evaluate it.
            var checkpointsIds 
                = features.ByTrigger("PROGRESSIVE_FEATURE", jackpotId)
                    .ByTargetType("USER")
                    .GetCheckpointValues()
                    .Where(ch => ch.coordinate == coordinate)
                    .Select(ch => ch.id);

            if (checkpointsIds.Any())
            {
                winTriggers = features.ByTriggerType("CHECKPOINT").ByTriggerIds(checkpointsIds);
            }

            return winTriggers;
        }

        protected double GetWin(NreFeaturesTrigger[] features, int jackpotId, int coordinate, double totalBet)
        {
            double totalWin = 0;

            var winTriggers = GetWinCheckpoints(features, jackpotId, coordinate);
            if (winTriggers.Any())
            {
                foreach (var winTrigger in winTriggers)
                {
                    // Win triggers add their raw value, and TotalBetMultiplier triggers add
                    // totalBet times their value; other win types are ignored. Example: totalBet
                    // 20 with a Win of 100 and a multiplier of 5 gives 100 + 100 = 200.
                    if (winTrigger.WinType == FeaturesType.Win)
                    {
                        totalWin += Convert.ToDouble(winTrigger.Values.First());
                    }
                    else if (winTrigger.WinType == FeaturesType.TotalBetMultiplier)
                    {
                        totalWin += totalBet*Convert.ToDouble(winTrigger.Values.First());
                    }
                }
            }

            return totalWin;
        }

        /// <summary>
        /// Takes only the first matching trigger. When nothing matches, it returns false and leaves
        /// win unchanged, so callers keep their default value.
        /// </summary>
        protected bool TryGetWinByWinType(NreFeaturesTrigger[] features, int jackpotId, int coordinate, FeaturesType winType, ref double win)
        {
            bool found = false;

            var winTriggers = GetWinCheckpoints(features, jackpotId, coordinate).ByWinType(winType);

            if (winTriggers.Any())
            {
                win = Convert.ToDouble(winTriggers.First().Values.First());
                found = true;
            }

            return found;
        }

        /// <summary>
        /// The prize pool is the first checkpoint value of type Win.
        /// </summary>
        protected bool TryGetPrizePool(NreFeaturesTrigger[] features, int jackpotId, int coordinate, ref double prizePool)
        {
            return TryGetWinByWinType(features, jackpotId, coordinate, FeaturesType.Win, ref prizePool);
        }

        /// <summary>
        /// The multiplier is the first checkpoint value of type TotalBetMultiplier; unlike GetWin,
        /// it is not multiplied by any bet.
        /// </summary>
        protected bool TryGetMultiplier(NreFeaturesTrigger[] features, int jackpotId, int coordinate, ref double multiplier)
        {
            return TryGetWinByWinType(features, jackpotId, coordinate, FeaturesType.TotalBetMultiplier, ref multiplier);
        }
    }
}
