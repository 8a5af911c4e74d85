/*
 * Tracks which slot activities are still running and publishes a fresh snapshot of them on the
 * slot activities channel. Entering the request state resets the shared activity model and
 * announces a start. Spin responses then mark popups as finished, and matching "ended" events
 * advance the model's counters. Module mini-game messages set the module flag, and a timer
 * republishes while the machine is idle. Every publish reruns all predicates against the request
 * state's current and previous responses together with the shared model, so each handler mutates
 * that one model before it publishes.
 */
using System;
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions;
using Evtero;
using Evtero.Ext;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.EventBusExtensions.Slots;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.Constants;
using BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.NotificationPredicates;
using BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.Utility;
using BRITEVEX.Machines.Slots.Components.Utils;

namespace BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification
{
    public class SlotActivitiesNotificationComponent : SlotComponentBase, IEventHandler
    {
        private readonly IEventBusPublisher _eventBusPublisher;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private GameTimer _timer;
        /// <summary>
        /// These subscriptions are disposed together in OnDispose.
        /// </summary>
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();
        /// <summary>
        /// Ids are stored once each, so HasModuleMiniGame stays true until every reported id has
        /// received its finished message.
        /// </summary>
        private readonly List<string> _activeModuleMiniGames = new List<string>();

        /// <summary>
        /// These keys hold the same literal values as SlotActivityConstants, and
        /// CalculateSlotActivitiesInfo indexes all six of them, so none may be left out.
        /// </summary>
        private readonly Dictionary<string, ISlotActivityEvaluatorPredicate> _slotActivityEvaluators =
            new Dictionary<string, ISlotActivityEvaluatorPredicate>
            {
                {"AreFreespinsActive", new IsFreespinsPredicate()},
                {"AreRespinsActive", new IsRespinPredicate()},
                {"AreAnyBonusesActive", new IsBonusPredicate()},
                {"AreAnyMinigamesActive", new IsMinigamePredicate()},
                {"AreAnyPopupsLeft", new AreAnyPopupsLeftPredicate()},
                {"AreAnyModulesMinigameActive", new IsModuleMiniGamePredicate()},
            };

        /// <summary>
        /// This table is public and mutable; every key must also exist in
        /// _slotActivityOnEventDtoActions, or the indexer there throws when an event matches.
        /// </summary>
        public Dictionary<string, EventTypeComparer> SlotActivityEventComparers =
            new Dictionary<string, EventTypeComparer>
            {
                {"OnFreespinsEndedEventType", new EventTypeComparer(typeof(EndFreeSpinPopupCompleteEvent))},
                {"OnRespinsEndedEventType", new EventTypeComparer(typeof(EndRespinPopupCompleteEvent))},
                {"OnBonusEndedEventType", new EventTypeComparer(typeof(EndBonusPopupCompleteEvent))},
                {"OnMinigameEndedEventType", new EventTypeComparer(typeof(MinigameCompleteEvent))}
            };

        /// <summary>
        /// The bonus and minigame counters rise by one per matching event, and the predicates
        /// compare their spin-derived counts against these totals.
        /// </summary>
        private readonly Dictionary<string, Action<SlotActivitiesModelDto>> _slotActivityOnEventDtoActions =
            new Dictionary<string, Action<SlotActivitiesModelDto>>
            {
                {"OnFreespinsEndedEventType", dto => dto.IsFreespinsEnd = true},
                {"OnRespinsEndedEventType", dto => dto.IsRespinsEnd = true},
                {"OnBonusEndedEventType", dto => dto.BonusGamesFinishedCount++},
                {"OnMinigameEndedEventType", dto => dto.MiniGamesFinishedCount++},
            };

        /// <summary>
        /// This single model is mutated by every handler and read by every predicate, and it
        /// persists until MakeRequest resets it.
        /// </summary>
        private readonly SlotActivitiesModelDto _currentSlotActivities = new SlotActivitiesModelDto();

        public SlotActivitiesNotificationComponent(IEventBusPublisher eventBusPublisher,
            IEventBusSubscriber eventBusSubscriber)
        {
            _eventBusPublisher = eventBusPublisher;
            _eventBusSubscriber = eventBusSubscriber;
        }

        /// <summary>
        /// Replaces the predicate for an existing key or adds a new one; a key outside the six
        /// constants is still evaluated on each publish but never placed into the context.
        /// </summary>
        public void SetPredicateForCondition(string condition, ISlotActivityEvaluatorPredicate predicate)
        {
            _slotActivityEvaluators[condition] = predicate;
        }

        protected override void OnInitialize()
        {
            // The timer is created stopped so it runs only between the Idle state's Entered and
            // Exited events.
            _timer = new GameTimer(5000f, GameEnvironment.RootScene.GetFramePulse());
            _timer.Stop();
            _timer.Elapsed += OnElapsedTimer;

            GameEnvironment.GameStateMachine
                .MakeRequest.Entered += MakeRequestOnEntered;
            GameEnvironment.GameStateMachine
                .Idle.Entered += IdelEntered;
            GameEnvironment.GameStateMachine
                .Idle.Exited += IdelExit;

            _subscriptions.Add(_eventBusSubscriber.Subscribe<string>("BRITEVEX.MiniGameService", "HasModuleMiniGame",
                id => SetModuleMiniGameActive(id)));
            _subscriptions.Add(_eventBusSubscriber.Subscribe<string>("BRITEVEX.MiniGameService", "ModuleMiniGameFinished",
                id => SetModuleMiniGameInactive(id)));
        }

        /// <summary>
        /// Removing an unknown id does nothing; the flag is then recomputed from the ids left, and
        /// a publish follows. ResetData clears the flag but not this list.
        /// </summary>
        private void SetModuleMiniGameInactive(string id)
        {
            _activeModuleMiniGames.Remove(id);
            _currentSlotActivities.HasModuleMiniGame = _activeModuleMiniGames.Count != 0;
            PublishSlotActivitiesEvent();
        }

        /// <summary>
        /// No publish happens here; the true flag reaches listeners on the next publish from any
        /// other path.
        /// </summary>
        private void SetModuleMiniGameActive(string id)
        {
            if (!_activeModuleMiniGames.Contains(id))
            {
                _activeModuleMiniGames.Add(id);
            }

            _currentSlotActivities.HasModuleMiniGame = true;
        }

        protected override void OnDispose()
        {
            _timer.Elapsed -= OnElapsedTimer;

            GameEnvironment.GameStateMachine
                .MakeRequest.Entered -= MakeRequestOnEntered;
            GameEnvironment.GameStateMachine
                .Idle.Entered -= IdelEntered;
            GameEnvironment.GameStateMachine
                .Idle.Exited -= IdelExit;
            
            _subscriptions.DisposeAll();
        }

        private void MakeRequestOnEntered()
        {
            // The reset zeroes the counters and sets AllPopupsFinished to false, so "popups left"
            // reads true until the spin-response handler runs.
            _currentSlotActivities.ResetData();
            _eventBusPublisher.PublishSimple(EventBusConstants.SlotActivitiesChannelId, ChanelMethods.SlotActivitiesStarted);
        }

        public System.Threading.Tasks.Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            // Popups are marked finished before publishing, so this snapshot already reports no
            // popups left.
            MarkGeneralSlotPopupsFinishedShowing(_currentSlotActivities);
            PublishSlotActivitiesEvent();
            return Core.Utils.TaskUtils.CompletedTask;
        }

        protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent e)
        {
            MarkCurrentSlotActivityFinishedByEvent(_currentSlotActivities, e);
            // Returns false whether or not the event matched a comparer.
            return false;
        }

        private void IdelEntered()
        {
            _timer.Start();
        }

        private void IdelExit()
        {
            _timer.Stop();
        }

        private void OnElapsedTimer()
        {
            ProcessSlotActivitiesAsync();
        }

        private static void MarkGeneralSlotPopupsFinishedShowing(
            SlotActivitiesModelDto currentSlotActivities)
        {
            currentSlotActivities.AllPopupsFinished = true;
        }

        private void MarkCurrentSlotActivityFinishedByEvent(SlotActivitiesModelDto currentSlotActivities,
            Core.Controllers.Infra.Events.IEvent e)
        {
            // Only the first matching comparer acts, and then the method returns, so one event
            // applies at most one DTO update and one publish.
            foreach (var slotActivityInfo in SlotActivityEventComparers)
            {
                if (slotActivityInfo.Value.Compare(e))
                {
                    _slotActivityOnEventDtoActions[slotActivityInfo.Key]
                        .Invoke(currentSlotActivities);
                    ProcessSlotActivitiesAsync();
                    return;
                }
            }
        }

        private void ProcessSlotActivitiesAsync()
        {
            // Publishes synchronously on the calling thread; nothing is awaited.
            PublishSlotActivitiesEvent();
        }

        private SlotActivityContext CalculateSlotActivitiesInfo()
        {
            // Both responses come from the MakeRequest state; the cast throws InvalidCastException
            // if that state is not a ResponseState<SpinResponseEx>.
            SlotContext slotContext = new SlotContext(((ResponseState<SpinResponseEx>)StateMachine.MakeRequest).CurrentResponse,
                ((ResponseState<SpinResponseEx>)StateMachine.MakeRequest).PreviousResponse);
            Dictionary<string, bool> slotActivities = new Dictionary<string, bool>();
            foreach (var slotActivityEvaluator in _slotActivityEvaluators)
            {
                slotActivities.Add(slotActivityEvaluator.Key,
                    slotActivityEvaluator.Value.Evaluate(slotContext, _currentSlotActivities));
            }

            return new SlotActivityContext(
                slotActivities[SlotActivityConstants.AreFreespinsActive],
                slotActivities[SlotActivityConstants.AreRespinsActive],
                slotActivities[SlotActivityConstants.AreAnyBonusesActive],
                slotActivities[SlotActivityConstants.AreAnyMinigamesActive],
                slotActivities[SlotActivityConstants.AreAnyPopupsLeft],
                slotActivities[SlotActivityConstants.AreAnyModulesMinigameActive]);
        }

        private void PublishSlotActivitiesEvent()
        {
            var info = CalculateSlotActivitiesInfo();
            _eventBusPublisher.Publish(EventBusConstants.SlotActivitiesChannelId,
                ChanelMethods.UpdateSlotActivitiesEvent, info);
        }
    }
}
