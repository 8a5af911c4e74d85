/*
 * Turns the prize list from ReelsJackpotShowPopupDto into one series of popup animations. Its
 * single animation set plays one popup step per (jackpot id, prize) pair, in list order, and then
 * dispatches the postponed-popup event. The event dispatcher is captured in OnInitialize, so
 * initialization has to happen before any animation set is built. Subclasses can add an animation
 * after each popup by overriding GetAnimationAfterPopup.
 */
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.SlotEventDispatcher;
using System;
using System.Collections.Generic;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotShowPopup
{
    public class ReelsJackpotShowPopupActionSource : FeatureActionSourceBase
    {
        private ISlotEventDispatcher _slotEventDispatcher;

        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
                   {
                       { @"Anim Set", AnimSetFunc }
                   };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            _slotEventDispatcher = featureInitializeContext.EventDispatcher;
        }

        private AbstractIntervalAction AnimSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // The cast relies on the data builder returning this same DTO type as the view DTO.
            var viewDto = (ReelsJackpotShowPopupDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            IActionBuilder actionBuilder = SeriesActionBuilder.CreateActionBuilder();
            // Each step is a complete popup series of its own, so popups appear one after another
            // rather than together.
            foreach (var jackpotPrize in viewDto.JackpotPrize)
            {
                actionBuilder.Add(ShowJackpotPopupAnim(jackpotPrize.Key, jackpotPrize.Value));
            }

            // This step is added even when the prize list is empty, so the postponed popup is
            // dispatched whether or not any jackpot popup played.
            actionBuilder.Add(DispatchEventActionUtils.MakeShowPostponedPopup(_slotEventDispatcher));

            return actionBuilder.Build();
        }
   
        private AbstractIntervalAction ShowJackpotPopupAnim(int jackpotId, double winJackpot)
        {
            // An id of -1 yields a zero-length action: that entry shows no popup and gets no
            // after-popup animation.
            if (jackpotId == -1)
            {
                return new EmptyIntervalAction(0);
            }

            IActionBuilder seriesActionBuilder = SeriesActionBuilder.CreateActionBuilder();
            // The popup event is named after ReelsJackpotShowPopupEvent and carries the jackpot id
            // and its coin prize.
            seriesActionBuilder.Add(
                new ShowPopupAction(
                    nameof(ReelsJackpotShowPopupEvent), 
                    _slotEventDispatcher,
                    new ReelsJackpotShowPopupEventInfo(jackpotId, winJackpot),
                    true
                    , false));

            seriesActionBuilder.Add(GetAnimationAfterPopup(jackpotId, winJackpot));

            return seriesActionBuilder.Build();
        }

        /// <summary>
        /// The default adds nothing. An override's action runs in the same series, right after that
        /// jackpot's popup action.
        /// </summary>
        protected virtual AbstractIntervalAction GetAnimationAfterPopup(int jackpotId, double winJackpot)
        {
            return new EmptyIntervalAction(0);
        }
    }
}
