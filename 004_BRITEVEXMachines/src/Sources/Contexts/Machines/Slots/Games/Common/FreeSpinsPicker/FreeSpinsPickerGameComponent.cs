/*
 * Runs the free spins picker mini game over the event bus. When the state machine goes from init
 * to idle, it locks the bottom panel and cheat area, asks the mini game service to start a
 * choose-minigame game, and marks the run as a restore. Replies from the service can write the
 * chosen free spins into the current response, unlock the panel, resume the state machine, or
 * bubble an open-arena event when resources are missing. StartPickerGame can also be called
 * through IFreeSpinsPickerLauncher, which touches neither the panel nor the restore flag.
 */
using System;
using System.Collections.Generic;
using EventBus;
using Core.Controllers.Infra.Events;
using Evtero.Core.Configuration;
using Evtero.Events;
using Evtero.Ext;
using BRITEVEX.Games;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.EventBusExtensions.Events.Minigame;
using BRITEVEX.Machines.FeatureComponents;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPicker
{
    public class FreeSpinsPickerGameComponent : SlotComponentBase, IFreeSpinsPickerLauncher
    {
        private readonly IEventBusService _eventBusService;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        /// <summary>
        /// Subscription handles from the event bus, disposed together in OnDispose.
        /// </summary>
        private readonly List<IDisposable> _subscriptions;
        /// <summary>
        /// Set only by the init-to-idle launch. It tells OneClickMiniGameEnded whether it must
        /// unlock the panel that launch locked.
        /// </summary>
        private bool _wasMiniGameRestore;

        public FreeSpinsPickerGameComponent(IEventBusService eventBusService, MachinesEventAggregator machinesEventAggregator)
        {
            _eventBusService = eventBusService;
            _machinesEventAggregator = machinesEventAggregator;
            _subscriptions = new List<IDisposable>();
        }

        public void StartPickerGame()
        {
            var miniGameEventData = new MiniGameEventData(string.Empty, GameId, "choose-minigame");
            _eventBusService.Publish("SM.MiniGameService", "StartMinigameByType", miniGameEventData);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            StateMachine.InitToIdle.Triggered += BuildInitToIdleAnimation;

            _subscriptions.Add(
                _eventBusService.Subscribe<object>("SM.MiniGameService", "OneClickMiniGameFreeSpinsGiven", OneClickMiniGameFreeSpinsGiven));

            _subscriptions.Add(
                _eventBusService.Subscribe<MiniGameEventData>("SM.MiniGameService", "NoOneClickMiniGameStartedByType", NoStartFreeSpins));

            _subscriptions.Add(
                _eventBusService.Subscribe<MiniGameEventData>("SM.MiniGameService", "OneClickMiniGameEnded", OneClickMiniGameEnded));

            _subscriptions.Add(
                _eventBusService.Subscribe<MiniGameEventData>("SM.MiniGameService", "OneClickMiniGameResourcesUnavailable", OnMiniGameResourcesUnavailable));
        }

        protected override void OnDispose()
        {
            // Disposing ends each subscription, and clearing drops the handles so a second dispose
            // has nothing left to repeat.
            _subscriptions.DisposeAll();
            _subscriptions.Clear();

            base.OnDispose();
        }

        private void BuildInitToIdleAnimation(Event @event)
        {
            DisableBottomPanel();
            StartPickerGame();
            _wasMiniGameRestore = true;
        }

        private void OneClickMiniGameFreeSpinsGiven(object data)
        {
            // The payload arrives as object. A payload of any other type makes this cast throw an
            // InvalidCastException.
            var freeSpinsRewardData = (MiniGameFreeSpinsRewardData)data;
            // Only the free spins count and mode from the reward are written. The three remaining
            // ModifyFreeSpin fields are set to 0.
            ResponseModifier.Modify(
                CurrentResponse,
                new ModifyResponseDto
                {
                    ModifyFreeSpinData = new ModifyFreeSpin(
                        freeSpinsRewardData.FreeSpins,
                        freeSpinsRewardData.FreeSpinMode,
                        0,
                        0,
                        0)
                });
        }

        /// <summary>
        /// The service did not start a game, so the panel is unlocked at once and the restore mark
        /// is dropped.
        /// </summary>
        private void NoStartFreeSpins(MiniGameEventData data)
        {
            EnableBottomPanel();
            _wasMiniGameRestore = false;
        }

        private void EnableBottomPanel()
        {
            _machinesEventAggregator.EnableBottomPanel.Raise();
            _machinesEventAggregator.EnableChaetArea.Raise();
        }

        private void OneClickMiniGameEnded(MiniGameEventData data)
        {
            // Only the init-to-idle launch locked the panel, so only that case unlocks it. In
            // every case the flag is reset and the state machine resumes.
            if (_wasMiniGameRestore)
            {
                EnableBottomPanel();
            }

            _wasMiniGameRestore = false;

            StateMachine.Resume();
        }

        private void DisableBottomPanel()
        {
            _machinesEventAggregator.DisableBottomPanel.Raise();
            _machinesEventAggregator.DisableCheatArea.Raise();
        }

        private void OnMiniGameResourcesUnavailable(MiniGameEventData miniGameEventData)
        {
            GameEnvironment.SlotEventDispatcher.Bubble(OpenArenaEvent.Default);
        }
    }
}
