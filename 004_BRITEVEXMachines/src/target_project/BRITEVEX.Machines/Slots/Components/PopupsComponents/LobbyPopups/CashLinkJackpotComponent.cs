/*
 * Drives the CashLink jackpot for a slot. It activates only when the server reports a CashLink
 * jackpot for this game and both holder nodes exist in the scene. Once active, it publishes the
 * player's bet tier to the "SM.Jackpots" channel whenever the total bet, respins or the game state
 * change. Tier publishing from bet changes is paused for the length of free spins: the handler is
 * unsubscribed when free spins start or are recovered and subscribed again when they stop. A
 * jackpot selection can raise the total bet to the minimum the jackpot requires.
 */
using System;
using Core;
using Core.Controllers.Infra.Events;
using EventBus;
using EventBus.Extensions;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Fsm;
using Evtero.Scene.V3;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Jackpot.API.Model;
using BRITEVEX.Jackpot.API.Parameters;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelsModeSelector;
using BRITEVEX.Machines.Slots.Games.Common.Commands.BottomPanel;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;
using SM.Sound.Projects.Core;
using SM.SoundManager.Core;
using SM.SoundManager.Core.Projects;
using SM.SrcStateMachine.Commands;
using BRITEVEX.Machines.Utils;
using Evtero.Space;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups
{
    public class CashLinkJackpotComponent : SlotComponentBase
    {
        /// <summary>
        /// Scene node ids the holders are looked up by; if either is missing, the component stays
        /// inactive.
        /// </summary>
        private const string FeaturesHolderId = "CashLinkHolder";
        private const string PanelHolderId = "CashLinkPanelHolder";
        private readonly BetCalculator _betCalculator;
        private readonly BetManager _betManager;
        private readonly ICompositeTotalBet _compositeTotalBet;
        private readonly IEventBusService _eventBusService;
        /// <summary>
        /// Used only to publish the "Initialized" message; every other message goes through
        /// _eventBusService.
        /// </summary>
        private readonly IEventBusService _busService;
        private readonly GenericCommandProxy _commandProxy;
        /// <summary>
        /// Can be set from outside before initialization; if it is still null, OnInitialize
        /// supplies a default.
        /// </summary>
        public ICashReelsModeIdSelector CashReelsModeIdSelector;

        /// <summary>
        /// Set only in OnInitialize; it gates every subscription and every tier publication.
        /// </summary>
        private bool _isActive;
        /// <summary>
        /// Only the first two pools are read, so at least two are needed once active.
        /// </summary>
        private JackpotPool[] _pools;
        private IDisposable _cashLinkJackpotSelectedSubcription;

        public CashLinkJackpotComponent(BetCalculator betCalculator, BetManager betManager,
                                         ICompositeTotalBet compositeTotalBet,
                                         IEventBusService eventBusService, IEventBusService busService, GenericCommandProxy commandProxy)
        {
            _betCalculator = betCalculator;
            _betManager = betManager;
            _compositeTotalBet = compositeTotalBet;
            _eventBusService = eventBusService;
            _busService = busService;
            _commandProxy = commandProxy;
        }

        protected override bool HandleEvent(IEvent e)
        {
            // The tier is published again after a respin, and the event is not passed on to the
            // base handler.
            if (e.IsSimpleEvent("RespinEnd") && _isActive)
            {
                BetManagerOnTotalBetChanged();

                return false;
            }
            
            if (e.TryGetSimpleEventData<IntEventData>("ChangeEngineRespinFeature", out var featureEvent) &&
                _isActive)
            {
                // Only feature ids that belong to the independent reels modes cause the tier to be
                // published, followed by an extra value 3.
                if (CashReelsModeIdSelector.IndependentReelsModeIds.ContainsValue(featureEvent.Value))
                {
                    BetManagerOnTotalBetChanged();
                    _eventBusService.Publish("SM.Jackpots", "CashLinkBetChanged", 3);
                }

                return false;
            }
            
            return base.HandleEvent(e);
        }

        protected override void OnInitialize()
        {
            if (CashReelsModeIdSelector == null)
            {
                CashReelsModeIdSelector = new CashReelsModeIdSelector(CashSlotConstants.DefaultReelsModeIds,
                    CashSlotConstants.IndependentReelsModeIds);
            }

            // The holders are looked up before the offline check, but they are used only in the
            // online path.
            var featuresHolder = GameEnvironment.RootScene.BfSearch<ContainerNode>(FeaturesHolderId);
            var panelHolder = GameEnvironment.RootScene.BfSearch<ContainerNode>(PanelHolderId);
            
            // In full offline mode the component stays inactive, so OnStart subscribes to nothing.
            if (OfflineModeOptions.FullOffline)
                return;

            var game = _commandProxy.ExecuteSync<JackpotGame>("SM.Jackpots", "GetJackpotGame", GameId);

            if (game != null && game.Jackpot.JackpotKind == JackpotKind.CashLink && featuresHolder != null &&
                panelHolder != null)
            {
                _isActive = true;
                _busService.Publish("SM.Machines:CashLink", "Initialized", new CashLinkJackpotParams(featuresHolder, panelHolder, GameId));

                // The bottom panel is disabled here and enabled again by InitToIdleOnFinished.
                var disableRunCommand = new DisableBottomPanelCommand((global::Core.Events.EventSource)null, null);

                disableRunCommand.Execute();

                _pools = game.Jackpot.Pools;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            // OnStop removes these same handlers, also only when the component is active.
            if (_isActive)
            {
                StateMachine.InitToIdle.Finished += InitToIdleOnFinished;
                StateMachine.InitToFreeSpinRecovery.Triggered += InitToFreeSpinRecoveryOnTriggered;
                GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
                GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopFreeSpins;
                _cashLinkJackpotSelectedSubcription = _eventBusService.Subscribe<EligibilityResult>("SM.Jackpots", "JackpotSelected", JackpotSelected);
                _betManager.TotalBetChanged += BetManagerOnTotalBetChanged;
            }
        }


        /// <summary>
        /// From here until OnStopFreeSpins, bet changes do not publish a tier.
        /// </summary>
        protected void OnStartFreeSpins(SpinResponseEx spinResponseEx)
        {
            _eventBusService.PublishSimple("SM.Jackpots", "CashLinkFreeSpinsStarted");
            _betManager.TotalBetChanged -= BetManagerOnTotalBetChanged;
        }

        protected override void OnStop()
        {
            if (_isActive)
            {
                StateMachine.InitToIdle.Finished -= InitToIdleOnFinished;
                _cashLinkJackpotSelectedSubcription.DisposeIfNotNull();
                _betManager.TotalBetChanged -= BetManagerOnTotalBetChanged;
                GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
                GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopFreeSpins;
                StateMachine.InitToFreeSpinRecovery.Triggered -= InitToFreeSpinRecoveryOnTriggered;
            }

            base.OnStop();
        }

        /// <summary>
        /// Maps the total bet onto the first two pools' minimum bets. For example, with minimums of
        /// 100 and 500: a bet of 50 publishes 2, a bet of 200 publishes 0, and a bet of 500 or more
        /// publishes 1.
        /// </summary>
        private void BetManagerOnTotalBetChanged()
        {
            if (_isActive)
            {
                if (_betManager.TotalBet < _pools[0].MinBetAmount)
                {
                    _eventBusService.Publish("SM.Jackpots", "CashLinkBetChanged", 2);
                }
                else if (_betManager.TotalBet >= _pools[0].MinBetAmount && _betManager.TotalBet < _pools[1].MinBetAmount)
                {
                    _eventBusService.Publish("SM.Jackpots", "CashLinkBetChanged", 0);
                }
                else
                {
                    _eventBusService.Publish("SM.Jackpots", "CashLinkBetChanged", 1);
                }
            }
        }

        /// <summary>
        /// Recovering into free spins publishes the current tier, then pauses tier updates the same
        /// way OnStartFreeSpins does.
        /// </summary>
        private void InitToFreeSpinRecoveryOnTriggered(Event @event)
        {
            BetManagerOnTotalBetChanged();
            _eventBusService.PublishSimple("SM.Jackpots", "CashLinkFreeSpinsStarted");
            _betManager.TotalBetChanged -= BetManagerOnTotalBetChanged;
        }

        /// <summary>
        /// Reaching idle publishes the tier and the free-spins-ended notice, then enables the
        /// bottom panel that initialization disabled.
        /// </summary>
        private void InitToIdleOnFinished()
        {
            BetManagerOnTotalBetChanged();
            _eventBusService.PublishSimple("SM.Jackpots", "CashLinkFreeSpinsEnded");
            var enableRunCommand = new EnableBottomPanelCommand((global::Core.Events.EventSource)null, null);

            enableRunCommand.Execute();
        }

        private void JackpotSelected(EligibilityResult result)
        {
            // Any status except NotEligiable raises the total bet to at least the composite bet
            // for the jackpot's required amount; a NotEligiable result just publishes the current
            // tier again.
            if (result.Status != EligibilityStatus.NotEligiable)
            {
                _betCalculator.ChangeTotalBetHigherOrEqualThen(
                    _compositeTotalBet.GetCompositeTotalBet(result.TotalBet));
            }
            else
            {
                BetManagerOnTotalBetChanged();
            }
        }

        private void OnStopFreeSpins(SpinResponseEx spinResponseEx)
        {
            // Mirrors OnStartFreeSpins: publishes the tier, announces that free spins ended and
            // starts listening for bet changes again.
            BetManagerOnTotalBetChanged();
            _eventBusService.PublishSimple("SM.Jackpots", "CashLinkFreeSpinsEnded");
            _betManager.TotalBetChanged += BetManagerOnTotalBetChanged;
        }
    }
}
