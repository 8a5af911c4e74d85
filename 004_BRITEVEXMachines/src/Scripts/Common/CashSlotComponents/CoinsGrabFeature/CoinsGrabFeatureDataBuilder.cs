/*
 * Turns one spin response into the coins-grab model: the sticky icons ordered by reel, a prize per
 * sticky position, the grand and delayed jackpot sums, the blast sum, and respin and cash-link
 * flags, all packed into a CoinsGrabFeatureDto that also serves as the view DTO. OnInitialize must
 * run first to capture the jackpot component that the base prize lookups read. Within one
 * calculation the per-position wins are built before the grand and delayed jackpot sums, and all
 * jackpot icons of that calculation share the major-jackpot flag. Prize lookups and the
 * progressive check are virtual so subclasses can source jackpot values elsewhere.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Model.Interface;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature.Obsolete;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using ReelsEngine.BaseGame.ReelNetAPI;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature
{
    /// <summary>
    /// Derives from the obsolete builder to reuse its sticky-icon sort and view conversion, but
    /// replaces the model calculation and the per-position wins.
    /// </summary>
    public class CoinsGrabFeatureDataBuilder : CoinsGrabFeatureDataBuilderOld
    {
        /// <summary>
        /// Maps a sticky icon id to a jackpot id; icons absent from the map are paid from win lines
        /// instead. Subclasses read it too.
        /// </summary>
        protected readonly Dictionary<int, int>
            IconIndexesJackpots;

        /// <summary>
        /// Set once the first icon mapped to jackpot 1 has taken jackpot 1's prize in the current
        /// calculation; later such icons take jackpot 2's prize.
        /// </summary>
        private           bool                _wasMajorJackpotCollected;
        /// <summary>
        /// Assigned only in OnInitialize and null until then, so a base prize lookup made before
        /// initialization throws NullReferenceException.
        /// </summary>
        private           IJackpot            _jackpotComponent;

        public CoinsGrabFeatureDataBuilder(Dictionary<int,
                                               int> iconIndexesJackpots)
        {
            IconIndexesJackpots = iconIndexesJackpots;
        }

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            _jackpotComponent = featureInitializeContext.JackpotComponent;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            // Reset for each response, because GetJackpotIdAccordingPrizePool sets it while the
            // position wins below are built; without the reset, every later spin would pay its
            // first major icon from jackpot 2 instead of jackpot 1.
            _wasMajorJackpotCollected = false;

            var stickyInfos = GetStickyInfos(featureContext.CurrentResponse.StickyIcons.StickyIcons);
            // Position wins are computed before the jackpot sums; subclasses whose prize lookups
            // consume state depend on this order.
            var positionWins = GetPositionWins(stickyInfos,
                                               featureContext.CurrentResponse);

            var grandJackpotWinAmount = 0d;

            // Jackpot 0 is checked through the progressive state; its prize stays 0 when the
            // progressive did not just finish.
            if (IsProgressiveJustFinished(featureContext.CurrentResponse, 0))
            {
                grandJackpotWinAmount = CalculateJackpotPrize(0);
            }

            var winAmount       = featureContext.CurrentResponse.WinAmount;
            var blastWinAmount  = GetBlastWinAmount(featureContext.CurrentResponse);
            // A response counts as cash link whenever its jackpot token id is present, whatever
            // its value.
            var isCashLink      = featureContext.CurrentResponse.Features.Jackpot.TokenId != null;
            // Sums the current won prize of each of jackpots 2, 1 and 0 that the response reports
            // as won; e.g. if only 2 and 0 are won, with 100 and 900 coins, the sum is 1000.
            var delayedJpWinAmount = CalculateJackpotPrize(featureContext.CurrentResponse,
                                                           2,
                                                           1,
                                                           0);

            return new CoinsGrabFeatureDto(winAmount,
                                           stickyInfos,
                                           positionWins,
                                           grandJackpotWinAmount,
                                           featureContext.CurrentResponse.Respin.IsRespinFinished,
                                           isCashLink,
                                           delayedJpWinAmount,
                                           blastWinAmount);
        }

        /// <summary>
        /// Copies the icons into an array and orders them by reel, keeping line order within a
        /// reel.
        /// </summary>
        protected virtual IReadOnlyList<ReelLinePositionIconInfo> GetStickyInfos(IEnumerable<ReelLinePositionIconInfo> stickyIcons)
        {
            return SortStickyIconByReel(stickyIcons.ToArray());
        }

        /// <summary>
        /// Builds a map from sticky position to prize. Jackpot icons take a jackpot prize and a
        /// popup whose index is the mapped jackpot id; other icons take the amount of the first win
        /// line covering their position and get no entry when none does. A later icon at an
        /// already-seen position replaces the earlier entry.
        /// </summary>
        protected override IReadOnlyDictionary<int, ScatterBucksWinInfos> GetPositionWins(IReadOnlyList<ReelLinePositionIconInfo> stickyIconInfos,
                                                                                          SpinResponseEx response)
        {
            var scatterbucksWinInfosMap = new Dictionary<int, ScatterBucksWinInfos>();

            foreach (var item in stickyIconInfos)
            {
                var isShowPopup = false;
                var popupIndex  = -1;
                double prizePool;

                if (IconIndexesJackpots.ContainsKey(item.IconId))
                {
                    var jackpotId = IconIndexesJackpots[item.IconId];

                    // The prize id may differ from the popup index: e.g. two icons both mapped to
                    // 1 each show popup 1, but are paid jackpot 1's prize and then jackpot 2's.
                    prizePool   = CalculateJackpotPrize(GetJackpotIdAccordingPrizePool(jackpotId));
                    isShowPopup = true;
                    popupIndex  = jackpotId;
                }
                else
                {
                    var lines = response.WinLines
                                        .Where(line => line.IconsIndexes.Contains(item.Position))
                                        .Select(l => l)
                                        .ToArray();

                    // Non-jackpot icons on no win line are left out of the map rather than stored
                    // with 0.
                    if (!lines.Any())
                    {
                        continue;
                    }

                    prizePool = lines.First()
                                     .WinAmount;
                }

                scatterbucksWinInfosMap[item.Position] = CreateScatterBucksWinInfos(prizePool,
                                                                                    isShowPopup,
                                                                                    popupIndex,
                                                                                    item);
            }

            return scatterbucksWinInfosMap;
        }

        /// <summary>
        /// Hook for subclasses that need the icon itself; the base ignores it.
        /// </summary>
        protected virtual ScatterBucksWinInfos CreateScatterBucksWinInfos(double                         prizePool,
                                                                          bool                           isShowPopup,
                                                                          int                            popupIndex,
                                                                          ReelLinePositionIconInfo       item)
        {
            return new ScatterBucksWinInfos(prizePool,
                                            isShowPopup,
                                            popupIndex);
        }

        /// <summary>
        /// Returns the coins of the jackpot component's current won prize for the given id.
        /// </summary>
        protected virtual double CalculateJackpotPrize(int jackpotId)
        {
            return _jackpotComponent.GetCurrentWonJackpotPrize(jackpotId).Coins;
        }

        /// <summary>
        /// Adds up only the jackpots the response marks as won; returns 0 for an empty id list or
        /// when none are won.
        /// </summary>
        protected virtual double CalculateJackpotPrize(SpinResponseEx currentResponse,
                                                          params int[] jackpotIds)
        {
            double result = 0;
            foreach (int item in jackpotIds)
            {
                if (currentResponse.Jackpot.IsJackpotWon(item))
                {
                    result += _jackpotComponent.GetCurrentWonJackpotPrize(item).Coins;
                }
            }
            return result;
        }

        /// <summary>
        /// Delegates to the response's progressive state; subclasses may answer from other data.
        /// </summary>
        protected virtual bool IsProgressiveJustFinished(ISpinResponse response,
                                                     int            jackpotId)
        {
            return response.Progressive.IsProgressiveJustFinished(jackpotId);
        }

        /// <summary>
        /// Maps an icon's jackpot id to the prize to collect. The first 1 in a calculation stays 1
        /// and sets the flag; any other id, including later 1s, becomes id + 1. E.g. ids 1, 1, 0
        /// give 1, 2, 1.
        /// </summary>
        private int GetJackpotIdAccordingPrizePool(int jackpotId)
        {
            if (jackpotId == 1 && !_wasMajorJackpotCollected)
            {
                _wasMajorJackpotCollected = true;

                return jackpotId;
            }

            return jackpotId + 1;
        }

        /// <summary>
        /// Sums the first value of each DELAYED_BLAST_ICON trigger, or 0 when there are none. Each
        /// first value has to be a boxed double, because the unboxing cast throws otherwise.
        /// </summary>
        private double GetBlastWinAmount(SpinResponseEx currentResponse)
        {
            var blastTriggers = currentResponse.FeaturesTrigger.ByTriggerType("DELAYED_BLAST_ICON");
            double result = 0;

            if (blastTriggers.Any())
            {
                foreach (var blastTrigger in blastTriggers)
                {
                    result += (double) blastTrigger.Values[0];
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Model produced per response and passed on unchanged as the view DTO, since it implements
    /// both interfaces.
    /// </summary>
    public class CoinsGrabFeatureDto : IFeatureModelDto, IFeatureViewDto
    {
        /// <summary>
        /// Sticky icons in reel order, used for animation.
        /// </summary>
        public readonly IReadOnlyList<ReelLinePositionIconInfo> AnimationIcons;
        /// <summary>
        /// Keyed by sticky position.
        /// </summary>
        public readonly IReadOnlyDictionary<int, ScatterBucksWinInfos> PositionWins;
        public readonly double GrandJackpotWinAmount;
        public readonly bool IsRespinFeatureFinish;
        public readonly double WinAmount;
        public readonly bool IsCashLink;
        /// <summary>
        /// Always 0 when built by the obsolete builder, which also passes 0 for BlastWinAmount.
        /// </summary>
        public readonly double DelayedJackpotWinAmount;
        public readonly double BlastWinAmount;

        public CoinsGrabFeatureDto(double winAmount,
                                   IReadOnlyList<ReelLinePositionIconInfo> animationIcons,
                                   IReadOnlyDictionary<int, ScatterBucksWinInfos> positionWins,
                                   double grandJackpotWinAmount,
                                   bool isRespinFeatureFinish,
                                   bool isCashLink,
                                   double delayedJackpotWinAmount,
                                   double blastWinAmount)
        {
            WinAmount = winAmount;
            AnimationIcons = animationIcons;
            PositionWins = positionWins;
            GrandJackpotWinAmount = grandJackpotWinAmount;
            IsRespinFeatureFinish = isRespinFeatureFinish;
            IsCashLink = isCashLink;
            DelayedJackpotWinAmount = delayedJackpotWinAmount;
            BlastWinAmount = blastWinAmount;
        }
    }

    /// <summary>
    /// Prize for one sticky position; PopupIndex is -1 whenever NeedShowPopup is false.
    /// </summary>
    public class ScatterBucksWinInfos
    {
        public readonly double WinAmount;
        public readonly bool NeedShowPopup;
        public readonly int PopupIndex;
        public ScatterBucksWinInfos(double winAmount,
                                    bool needShowPopup,
                                    int popupIndex)
        {
            WinAmount = winAmount;
            NeedShowPopup = needShowPopup;
            PopupIndex = popupIndex;
        }
    }
}
