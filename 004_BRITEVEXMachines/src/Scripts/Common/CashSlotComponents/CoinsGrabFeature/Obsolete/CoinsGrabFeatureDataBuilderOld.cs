/*
 * Obsolete coins-grab model builder and base class of CoinsGrabFeatureDataBuilder, which reuses
 * its reel sort and its view conversion. It computes the sorted sticky icons, a prize for every
 * sticky position, and a grand jackpot amount derived from a matching trigger's multiplier. It
 * always sends 0 for the delayed jackpot and blast sums. Jackpot prize pools are read through
 * GetPrizePoolByJackpotIndex commands over the response, so nothing here depends on state set in
 * OnInitialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Networking.Model.Interface;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature.Obsolete
{
    [Obsolete("use CoinsGrabFeatureDataBuilder instead. Used to commands by condition")]
    public class CoinsGrabFeatureDataBuilderOld : FeatureDataBuilderBase
    {
        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            IReadOnlyList<ReelLinePositionIconInfo> stickyInfos = featureContext.CurrentResponse.StickyIcons.StickyIcons.ToArray();
            // Sorted by reel index, then by line index within a reel.
            stickyInfos = SortStickyIconByReel(stickyInfos);

            var positionWins = GetPositionWins(stickyInfos,
                                               featureContext.CurrentResponse);

            var grandJackpotWinAmount = 0d;

            // Filters the triggers through the chain below: PROGRESSIVE_FEATURE with 0, target
            // USER and win type Jackpot, then GetFeatureTriggerWhereWinTypeIsTriggerType, then win
            // type CashLinkJackpot0. The first survivor is kept, or null when none matches.
            var grandJackpotWinTrigger = featureContext.CurrentResponse.FeaturesTrigger
                                                       .ByTrigger("PROGRESSIVE_FEATURE",
                                                                  0)
                                                       .ByTargetType("USER")
                                                       .ByWinType(FeaturesType.Jackpot)
                                                       .GetFeatureTriggerWhereWinTypeIsTriggerType(featureContext.CurrentResponse
                                                                                                                 .FeaturesTrigger,
                                                                                                   null)
                                                       .ByWinType(FeaturesType.CashLinkJackpot0)
                                                       .FirstOrDefault();
            if (grandJackpotWinTrigger != null)
            {
                var grandJackpotMultiplier = Convert.ToDouble(grandJackpotWinTrigger.Values[0]);
                // A zero or negative multiplier leaves the grand amount at 0.
                if (grandJackpotMultiplier > 0)
                {
                    // The grand amount is jackpot 0's prize pool plus bet value times lines times
                    // the multiplier; e.g. pool 5000, bet value 2, 25 lines and multiplier 10 give
                    // 5000 + 500 = 5500.
                    grandJackpotWinAmount = new GetPrizePoolByJackpotIndex(0, featureContext.CurrentResponse).GetCommandResult<double>() +
                                            featureContext.CurrentResponse.Bet.BetValue *
                                            featureContext.CurrentResponse.Bet.Lines *
                                            grandJackpotMultiplier;
                }
            }

            var winAmount  = featureContext.CurrentResponse.WinAmount;
            var isCashLink = featureContext.CurrentResponse.Features.Jackpot.TokenId != null;

            return new CoinsGrabFeatureDto(winAmount,
                                           stickyInfos,
                                           positionWins,
                                           grandJackpotWinAmount,
                                           featureContext.CurrentResponse.Respin.IsRespinFinished,
                                           isCashLink,
                                           0,
                                           0);
        }

        /// <summary>
        /// Works because the model is a CoinsGrabFeatureDto, which also implements IFeatureViewDto;
        /// a model that does not implement it makes the cast throw InvalidCastException.
        /// </summary>
        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return (IFeatureViewDto) featureModelDto;
        }

        protected IReadOnlyList<ReelLinePositionIconInfo> SortStickyIconByReel(
            IReadOnlyList<ReelLinePositionIconInfo> stickyIcons)
        {
            return stickyIcons.OrderBy(icon => icon.LineIndex)
                              .OrderBy(icon => icon.ReelIndex)
                              .ToList();
        }

        /// <summary>
        /// Unlike the current builder, every sticky icon gets an entry, with 0 when no win line
        /// covers its position.
        /// </summary>
        protected virtual IReadOnlyDictionary<int, ScatterBucksWinInfos> GetPositionWins(IReadOnlyList<ReelLinePositionIconInfo> stickyIconInfos,
                                                                                         SpinResponseEx                         response)
        {
            var scatterbucksWinInfosMap            = new Dictionary<int, ScatterBucksWinInfos>();
            // Local, so jackpot 1's pool is added at most once per call.
            var wasCollectedMajorJackPotPrizePool = false;

            foreach (var item in stickyIconInfos)
            {
                var showPopup  = false;
                var prizePool = response.WinLines
                                        .FirstOrDefault(l => l.IconsIndexes.Contains(item.Position))
                                        ?.WinAmount ?? 0;
                var jackpotIndex = -1;
                if (CashSlotConstants.IconIndexFastCashJackpots.ContainsKey(item.IconId))
                {
                    // Only the first icon listed in MajorJackpotWinIconIns adds jackpot 1's prize
                    // pool on top of its line win; later major icons keep only their line win.
                    if (!wasCollectedMajorJackPotPrizePool && CashSlotConstants.MajorJackpotWinIconIns.Contains(item.IconId))
                    {
                        wasCollectedMajorJackPotPrizePool = true;
                        prizePool                        += new GetPrizePoolByJackpotIndex(1, response).GetCommandResult<double>();
                    }

                    showPopup    = true;
                    // The popup index comes from the same icon map as the check above.
                    jackpotIndex = CashSlotConstants.IconIndexFastCashJackpots[item.IconId];
                }

                scatterbucksWinInfosMap[item.Position] = new ScatterBucksWinInfos(prizePool, showPopup, jackpotIndex);
            }

            return scatterbucksWinInfosMap;
        }
    }
}
