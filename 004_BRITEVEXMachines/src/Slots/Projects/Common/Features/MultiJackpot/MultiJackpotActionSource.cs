/*
 * Builds the animation sequence for a multi-jackpot result and registers it under the single key
 * "Anim Set". When the model has rewards, the sequence runs the optional pre-popup win update in
 * parallel with a delay. It then shows the popups, runs a close-button sound hook and dispatches
 * ShowPopupInCustomOrderEvent. After a short wait it dispatches the final total win. The
 * dispatcher is captured in OnInitialize, so that call must come before any sequence is built.
 * Subclasses can override the animation, popup and sound steps.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ManualBalance;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.MultiJackpot
{
    public class MultiJackpotActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// Assigned in OnInitialize. Every dispatch action and popup action built below captures
        /// this value when it is constructed.
        /// </summary>
        protected ISlotEventDispatcher SlotEventDispatcher;

        private const int WaitBeforeFinalWinAmountUpdate = 300;

        /// <summary>
        /// When true, the displayed win is raised to the previous total plus the jackpot sum before
        /// the popup appears.
        /// </summary>
        private readonly bool _updateBalanceBeforePopup;

        public MultiJackpotActionSource(bool updateBalanceBeforePopup = false)
        {
            _updateBalanceBeforePopup = updateBalanceBeforePopup;
        }

        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"Anim Set", AnimSetFunc}
            };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            SlotEventDispatcher = featureInitializeContext.EventDispatcher;
        }

        private AbstractIntervalAction GetUpdateBalanceBeforePopupAction(MultiJackpotModelDto modelDto)
        {
            // Example: with PrevTotalWin 50 and jackpots worth 20 and 30, the event carries 100.
            // When false, an empty action fills the slot so the parallel step keeps the same
            // shape. The cast gives both branches of the conditional one type.
            return _updateBalanceBeforePopup
                ? new DispatchEventAction(
                    SlotEventDispatcher,
                    new ManualWinAmountEvent(modelDto.JackpotTotalWin + modelDto.PrevTotalWin),
                    true)
                : (AbstractIntervalAction)new EmptyIntervalAction();
        }

        private AbstractIntervalAction AnimSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            var modelDto = (MultiJackpotModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            // With no model or no rewards, nothing is animated or dispatched.
            if (modelDto == null || !modelDto.HasRewards)
                return new EmptyIntervalAction();
            // The steps run in this order. The parallel step lasts as long as its longer child.
            // The final ManualWinAmountEvent with TotalWin comes last, after the popups and the
            // delay.
            return new SeriesAction(
                new ParallelInterval(
                    GetUpdateBalanceBeforePopupAction(modelDto),
                    PlayAnimationDuringUpdateBalance(modelDto)
                ),
                ShowPopupActions(modelDto, featureBuilderViewInfo, actionFeatureContext),
                PlayCloseBtnSoundAction(),
                new DispatchEventAction(
                    SlotEventDispatcher,
                    new ShowPopupInCustomOrderEvent(),
                    true),
                new DelayAction(WaitBeforeFinalWinAmountUpdate),
                new DispatchEventAction(
                    SlotEventDispatcher,
                    new ManualWinAmountEvent(modelDto.TotalWin),
                    true)
                );
        }

        protected virtual AbstractIntervalAction PlayAnimationDuringUpdateBalance(MultiJackpotModelDto modelDto)
        {
            // The default fixed delay sets a minimum length for the parallel step.
            return new DelayAction(1800);
        }

        protected virtual AbstractIntervalAction ShowPopupActions(MultiJackpotModelDto modelDto,
            IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // Shows one popup for the whole model, carrying all of its rewards.
            return new ShowPopupAction("MultiJackpotShowPopupEvent", SlotEventDispatcher,
                new JackpotWinShowPopupEventInfo(modelDto));
        }

        protected virtual AbstractIntervalAction PlayCloseBtnSoundAction()
        {
            // By default no sound plays; subclasses can supply one.
            return new EmptyIntervalAction();
        }
    }
}
