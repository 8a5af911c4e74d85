/*
 * Wires a roulette-style casino bonus into the slot by reusing the SicBo component's button and
 * lifecycle, while the bonus UI and logic live in controllers reached over the event bus.
 * InitializeComponents finds and disables the button, then asks for the business-logic controller,
 * the view controller and the resource, in that order. The button is disabled on click and when
 * free spins begin, and is re-enabled by posting "up" to its state machine. Events from the view
 * and business-logic topics can re-enable it or return to the lobby. Spin and free-spin
 * transitions publish hide events so the info panel closes.
 */
using System;
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.EventBusExtensions.Params;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.SicBo;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.States;
using BRITEVEX.Machines.Slots.Milestone;
using BRITEVEX.Machines.Slots.Updater;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;

namespace BRITEVEX.Machines.Slots.Bonus.RouletteBonus
{
    public class RouletteBonusComponent : SicBoComponent
    {
        private const string GameType = "roulette";
        public int ResourceSicBoId;
        private readonly IEventBusPublisher _publisher;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private readonly List<IDisposable> _subscriptions;
        private readonly IReelStateProvider _reelStateProvider;

        public RouletteBonusComponent(IReelStateProvider reelStateProvider, IEventBusPublisher publisher, IEventBusSubscriber eventBusSubscriber) : base(reelStateProvider, publisher, eventBusSubscriber)
        {
            _reelStateProvider = reelStateProvider;
            _publisher = publisher;
            _eventBusSubscriber = eventBusSubscriber;
            // Points at the base class's list, so the subscriptions added below join the list the
            // base already holds instead of a separate one.
            _subscriptions = base._subscriptions;
        }

        protected override void SubscribeAdditionalEvents()
        {
            // The same handler is subscribed on both the view and business-logic topics, so either
            // side can request the button be re-enabled.
            _subscriptions.Add(_eventBusSubscriber.SubscribeSimple(RouletteBonusConstants.CasinoBonusViewTopic, RouletteBonusConstants.EnableInfoButtonEvent, ForceEnableButton));
            _subscriptions.Add(_eventBusSubscriber.SubscribeSimple(RouletteBonusConstants.CasinoBonusBLTopic, RouletteBonusConstants.EnableInfoButtonEvent, ForceEnableButton));
            _subscriptions.Add(_eventBusSubscriber.SubscribeSimple(RouletteBonusConstants.CasinoBonusBLTopic, RouletteBonusConstants.BackToLobbyEvent, BackToLobby));
        }

        private void BackToLobby()
        {
            new BackToLobbyCommand(GameEnvironment.SlotEventDispatcher, ArenaDestination.LobbyFromGame).Execute();
        }

        protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent e)
        {
            // Any earlier pending wait action is marked to skip before the new one replaces it, so
            // only the latest auto-show keeps waiting.
            if (SimpleEventWithId.IsSimpleEvent(e, AutoShowSicBoAnimations))
            {
                if (ActionSkipForAutoShowSicbo != null)
                    ActionSkipForAutoShowSicbo.Skip = true;
                // The event's data must be a WaitActionAndData for the following line to get its
                // wait action.
                var data = ((SimpleEventWithId)e).Data as WaitActionAndData;
                ActionSkipForAutoShowSicbo = data.WaitAction;
              
                _publisher.Publish<int>(RouletteBonusConstants.BonusComponentTopic, RouletteBonusConstants.AutoShowCasinoBonusStartEvent, ResourceSicBoId);
                
            }
            // Base handling runs for every event, including the auto-show event handled above.
            return HandleBaseEvent(e);
        }

        protected override void OnEndOfFreeSpins(Networking.Model.SpinResponseEx current, Networking.Model.SpinResponseEx previous)
        {
            // Re-enables unconditionally, without the spin checks in ForceEnableButton; the
            // current and previous responses are not read.
            ForceEnableButtonAfterFS();
        }

        protected override void OnBeginFreeSpins()
        {
            DisableButton();
            _publisher.PublishSimple(RouletteBonusConstants.BonusComponentTopic, RouletteBonusConstants.HideCasinoBonusInfoEvent);
        }

        protected override void SpinStarted()
        {
            _publisher.PublishSimple(RouletteBonusConstants.BonusComponentTopic, RouletteBonusConstants.CasinoBonusHideInfoEvent);
        }

        protected override void InitializeComponents()
        {
            _sicBoButton = GameEnvironment.RootScene.BfSearch<ButtonNode>(ButtonId);
            if (_sicBoButton != null)
            {
                _sicBoButton.Clicked += OnButtonClick;
                DisableButton();
            }
            _publisher.PublishSimple(RouletteBonusConstants.BonusComponentTopic, RouletteBonusConstants.InitializeCasinoBonusBLControllerEvent);
            _publisher.PublishSimple(RouletteBonusConstants.BonusComponentTopic, RouletteBonusConstants.CreateRouletteViewControllerEvent);
            // Pairs game parameters, built from GameId as a string and ResourceSicBoId, with the
            // "roulette" game type.
            var dataInit = new Tuple<CasinoBonusGameParams, string>(CasinoBonusGameParams.Create(GameId.ToString(), ResourceSicBoId), GameType);
            _publisher.Publish(RouletteBonusConstants.BonusComponentTopic, RouletteBonusConstants.InitCasinoBonusResourceEvent, dataInit);
            
            // Set only after all three initialization events have been published.
            _isComponentsInitialized = true;
        }

        protected override void OnButtonClick()
        {
            DisableButton();
            _publisher.PublishSimple(RouletteBonusConstants.BonusComponentTopic, RouletteBonusConstants.CasinoBonusShowInfoEvent);
        }

        private void ForceEnableButtonAfterFS()
        {
            _sicBoButton?.PostStateMachineEvent("up");
        } 

        private void ForceEnableButton()
        {
            // Enables only after a regular spin or while more than one free spin remains; for
            // example, with FreeSpinsAmount 1 during free spins the button stays disabled until
            // OnEndOfFreeSpins enables it.
            if (CurrentResponse.Spin.WasRegularSpin || CurrentResponse.FreeSpinsAmount > 1)
            {
                _sicBoButton?.PostStateMachineEvent("up");
            }
        }
    }
}
