/*
 * Decides which reels get anticipation effects on the cash slot and attaches the presenters that
 * play reel-stop sounds. The feature set reuses the base anticipation set. The constructor extends
 * the data builder with a CashSlotAnticipatorPredicatesAggregator and sets one presenter for reel
 * bounce and one for reel stop. CreateFeatureDataBuilder gives the AnticipationDataBuilder its own
 * aggregator instance. The aggregator marks a reel when it shows a target icon that is not already
 * held as a current sticky icon. It also marks it whenever the next spin will be the first respin.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model.Interface;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Builder;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Contract;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.StoppedOrderReelSound;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Anticipation
{
    internal class CashSlotAnticipationFeatureSet : AnticipationFeatureSet
    {
        public CashSlotAnticipationFeatureSet(IReadOnlyList<AnticipationBaseTypeConfig> configs, List<GameFieldGeometryModel> gameFieldsGeometryList)
            : base(configs, gameFieldsGeometryList)
        {
            ExtendDataBuilder(new CashSlotAnticipatorPredicatesAggregator());
            SetAnticipatorPresenters(
                new StoppedOrderReelSoundOnBounceAnticipatorPresenter(0,1),
                new StoppedOrderReelSoundOnStopAnticipatorPresenter(0, 1)
            );
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            // The builder is given its own cash-slot aggregator. Any builder created this way
            // applies the same reel predicate as the one added in the constructor.
            return new AnticipationDataBuilder(Configs, GameFieldsGeometryList, new CashSlotAnticipatorPredicatesAggregator());
        }
    }

    internal class CashSlotAnticipatorPredicatesAggregator : AnticipatorPredicatesAggregator
    {
        /// <summary>
        /// Returns true on the first icon that lies on reelIndex, has a target id and passes the
        /// respin or sticky check. It returns false for an empty icon list. Example: during a
        /// respin, a target icon already sticky on reel 2 does not count, but a newly landed one on
        /// reel 2 does. Before the first respin, any target icon counts. gameFieldIndex is not
        /// used.
        /// </summary>
        public override bool HasAnticipatedIconOnReel(AnticipatorPredicatesAggregatorContext context, int gameFieldIndex, int reelIndex)
        {
            foreach (var reelLinePositionIcon in context.SpinContext.Icons)
            {
                if (reelLinePositionIcon.ReelIndex == reelIndex && context.Config.TargetIconIds.Contains(reelLinePositionIcon.IconId))
                {
                    if (context.SpinContext.Respin.NextSpinWillBeFirstRespin || ExcludedIconInStickyIcons(context.SpinContext.StickyIcons, reelLinePositionIcon))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when no sticky icons exist or when this icon is not a current sticky icon.
        /// </summary>
        private static bool ExcludedIconInStickyIcons(IStickyIconsModel stickyIcons, ReelLinePositionIconInfo icon)
        {
            return !stickyIcons.HasStickyIcons || !stickyIcons.IsCurrentStickyIcon(icon);
        }
    }
}
