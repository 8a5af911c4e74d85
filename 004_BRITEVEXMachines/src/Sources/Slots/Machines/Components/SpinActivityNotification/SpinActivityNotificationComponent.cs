/*
 * Publishes spin-activity summaries on the SM.Machines:MachinesActivity bus topic. Each spin
 * response that arrives through the state machine's MakeRequest state, and the initial response
 * carried by SlotStateInitEvent, is run through every activity predicate to build a set of flags.
 * Events handled between responses can set fields on a shared SpinActivityDto, which the
 * predicates receive. That DTO is reset after each spin response has been published. Spin
 * responses also produce a coins message with the win amount and the total bet.
 */
namespace BRITEVEX.Machines.Slots.Components.SpinActivityNotification
{
    #region

    using System;
    using System.Collections.Generic;
    using Common.BaseGame.Cheats;
    using Core.Controllers.Infra.Events;
    using CustomEventsHandling;
    using EventBus;
    using EventBusExtensions.Params.MachineActivity;
    using EventBusExtensions.Slots;
    using Games.Common.BaseGame.Dispatcher.Events;
    using Games.Common.SlotState.Events;
    using Networking.Model;
    using NotificationPredicates;
    using NotificationPredicates.Contract;
    using SlotEngine.ArtEngine.Core;
    using Utils;
    using IEventBusPublisher = global::EventBus.IEventBusPublisher;

    #endregion

    public class SpinActivityNotificationComponent : FeatureSlotComponentBase
    {
        private readonly IEventBusPublisher _eventBusPublisher;
        /// <summary>
        /// One predicate per activity. Every entry is evaluated for each published response.
        /// </summary>
        private readonly Dictionary<SpinActivities, ISpinActivityEvaluatorPredicate> _spinActivityEvaluators;

        /// <summary>
        /// Activities detected from slot events rather than from the response, each keyed to the
        /// event type that signals it.
        /// </summary>
        private readonly Dictionary<SpinActivities, EventTypeComparer> _spinActivityEventComparers;

        /// <summary>
        /// What to record on the shared DTO when the matching comparer fires. Each comparer key
        /// needs an entry here, since HandleEvent indexes this dictionary directly.
        /// </summary>
        private readonly Dictionary<SpinActivities, Action<SpinActivityDto>> _spinActivityDtoOnEventActions;

        /// <summary>
        /// Accumulates event-driven state until the next spin response is published, and is then
        /// cleared by Reset.
        /// </summary>
        private readonly SpinActivityDto _spinActivityDto;

        public SpinActivityNotificationComponent(
            IEventBusPublisher eventBusPublisher,
            ReelEngineComponent reelEngineComponent,
            ArtEngineComponent artMainEngine = null) : base(reelEngineComponent, artMainEngine)
        {
            this._eventBusPublisher = eventBusPublisher;

            this._spinActivityDto = new SpinActivityDto();

            this._spinActivityEvaluators = new Dictionary<SpinActivities, ISpinActivityEvaluatorPredicate>
                                           {
                                                   { SpinActivities.IsFreeSpin, new IsFreeSpinPredicate() },
                                                   { SpinActivities.IsBonus, new IsBonusPredicate() },
                                                   { SpinActivities.IsFeatureJackpot, new IsFeatureJackpotPredicate() },
                                                   { SpinActivities.IsMachineJackpot, new IsMachineJackpotPredicate() },
                                                   { SpinActivities.IsProgressiveFinished, new IsProgressiveFinishedPredicate() }
                                           };

            this._spinActivityEventComparers = new Dictionary<SpinActivities, EventTypeComparer>
                                               {
                                                       {
                                                               SpinActivities.IsProgressiveFinished,
                                                               new EventTypeComparer(typeof(OldProgressiveFinishedEvent))
                                                       }
                                               };

            this._spinActivityDtoOnEventActions = new Dictionary<SpinActivities, Action<SpinActivityDto>>
                                                  {
                                                          {
                                                                  SpinActivities.IsProgressiveFinished,
                                                                  dto => { dto.IsProgressiveFinished = true; }
                                                          }
                                                  };
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Subscribed after the base start and removed before the base stop, so the handler is
            // attached only while the component runs.
            this.StateMachine.MakeRequest.ParamedEntered += this.MachineRequestReceived;
        }

        protected override void OnStop()
        {
            this.StateMachine.MakeRequest.ParamedEntered -= this.MachineRequestReceived;
            base.OnStop();
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (e is SlotStateInitEvent slotStateInitEvent)
            {
                // The initial slot response is published under its own event name. Returning false
                // keeps it out of the comparer loop and the base handling.
                this.SendMachineRequestData(slotStateInitEvent.CurrentResponse, "StartSlotResponseReceived");
                return false;
            }

            if (this._spinActivityEventComparers != null && this._spinActivityDtoOnEventActions != null)
            {
                foreach (var comparer in this._spinActivityEventComparers)
                {
                    // An entry equal to the default pair is passed over.
                    if (comparer.Equals(default(KeyValuePair<SpinActivities, EventTypeComparer>)))
                    {
                        continue;
                    }

                    if (!comparer.Value.Compare(e))
                    {
                        continue;
                    }

                    // For OldProgressiveFinishedEvent this sets IsProgressiveFinished, which stays
                    // true until the next spin response resets the DTO.
                    this._spinActivityDtoOnEventActions[comparer.Key].Invoke(this._spinActivityDto);
                }
            }

            return base.HandleEvent(e);
        }

        private void MachineRequestReceived(SpinResponseEx current, SpinResponseEx previous)
        {
            // The result flags are published even when current is null. The coins message reads
            // Bet and WinAmount, so it is sent only for a non-null response.
            this.SendMachineRequestData(current, "SpinResponseDataUpdated");
            if (current != null)
            {
                var spinResponseCoinsData = this.GenerateSpinCoinsEventData(current);

                this._eventBusPublisher.Publish("SM.Machines:MachinesActivity", "SpinResponseCoinsReceived", spinResponseCoinsData);
            }

            // Reset comes after publishing, so the predicates see the flags gathered from events
            // since the last response before they are cleared.
            this._spinActivityDto.Reset();
        }

        private void SendMachineRequestData(SpinResponseEx current, string eventName)
        {
            var spinResultBusEventData = this.GenerateSpinResultBusEventData(current);
            
            this._eventBusPublisher.Publish("SM.Machines:MachinesActivity", eventName, spinResultBusEventData);
        }

        private SpinResponseResultData GenerateSpinResultBusEventData(SpinResponseEx current)
        {
            var isFreeSpin = false;
            var isBonus = false;
            var isFeatureJackpot = false;
            var isMachineJackpot = false;
            var isProgressiveFinished = false;

            // Every predicate runs, and each one sets only the flag matching its key, because each
            // key occurs once in the dictionary. For example, for a response where the next spin
            // is free and a machine jackpot is won, isFreeSpin and isMachineJackpot end true and
            // the others stay false.
            foreach (var spinActivityEvaluator in this._spinActivityEvaluators)
            {
                if (!spinActivityEvaluator.Value.Evaluate(current, this._spinActivityDto))
                {
                    continue;
                }

                isFreeSpin |= spinActivityEvaluator.Key == SpinActivities.IsFreeSpin;
                isBonus |= spinActivityEvaluator.Key == SpinActivities.IsBonus;
                isFeatureJackpot |= spinActivityEvaluator.Key == SpinActivities.IsFeatureJackpot;
                isMachineJackpot |= spinActivityEvaluator.Key == SpinActivities.IsMachineJackpot;
                isProgressiveFinished |= spinActivityEvaluator.Key == SpinActivities.IsProgressiveFinished;
            }

            return new SpinResponseResultData(isFreeSpin, isBonus, isFeatureJackpot, isMachineJackpot, isProgressiveFinished);
        }

        private SpinResponseCoinsData GenerateSpinCoinsEventData(SpinResponseEx current)
        {
            var request = current.Bet;
            // Total bet is the product of the per-line bet, the line count and the multiplier: 2 ×
            // 20 × 3 = 120.
            var totalBet = request.BetValue * request.Lines * request.MultiplierValue;

            return new SpinResponseCoinsData(current.WinAmount, totalBet);
        }
    }
}
