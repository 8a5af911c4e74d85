/*
 * Builds the timed actions for one sticky scatter cell and wraps a whole batch of them in start
 * and end events on the slot event dispatcher. The owning component calls GetAnimationActions once
 * per cell, combines the results, and passes them to WrapStickyActionsWithEvents.
 */
using System;
using Core.Controllers.Infra.Events;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using ReelsEngine;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyScatter
{
    internal class StickyScatterPromoActionSource
    {
        private readonly ReelEngine _reelEngine;
        private readonly ISlotEventDispatcher _slotEventDispatcher;

        public StickyScatterPromoActionSource(ReelEngine reelEngine, ISlotEventDispatcher slotEventDispatcher)
        {
            _reelEngine = reelEngine;
            _slotEventDispatcher = slotEventDispatcher;
        }

        /// <summary>
        /// The animator's sticky animation runs alongside a series on the reel cell. In that series
        /// the draw id is set to -1, the delay passes, and then the draw id becomes the promo wild
        /// id plus FakeWildIdShift. Example with wild id 20: the animation uses icon 21 and the
        /// cell ends on 22.
        /// </summary>
        public AbstractIntervalAction GetAnimationActions(StickyIconsAnimator stickyIconsAnimator, Tuple<int, int> position, int promoWildIconId, int promoScatterIconId, int beforeIconChangeDelay)
        {
            return new ParallelInterval(
                stickyIconsAnimator.CreateStickyAnimation(position.Item1, position.Item2, promoWildIconId + StickyScatterConstants.TransformIconIdShift, promoWildIconId, promoScatterIconId),
                new SeriesAction(
                    new ChangeReelIconDrawIdAction(_reelEngine, -1, position.Item1, position.Item2),
                    new EmptyIntervalAction(beforeIconChangeDelay),
                    new ChangeReelIconDrawIdAction(_reelEngine, promoWildIconId + StickyScatterConstants.FakeWildIdShift, position.Item1, position.Item2)
                )
            );
        }

        /// <summary>
        /// Listeners get the start event before any of the batch runs and the end event only after
        /// all of it has finished.
        /// </summary>
        public AbstractIntervalAction WrapStickyActionsWithEvents(AbstractIntervalAction baseAnimations)
        {
            return new SeriesAction(
                new DispatchEventAction(_slotEventDispatcher, new SimpleEventWithId(StickyScatterConstants.PromoAnimStartEventId)),
                baseAnimations,
                new DispatchEventAction(_slotEventDispatcher, new SimpleEventWithId(StickyScatterConstants.PromoAnimEndEventId))
            );
        }
    }
}
