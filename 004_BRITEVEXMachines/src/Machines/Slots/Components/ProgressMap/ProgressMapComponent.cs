/*
 * Opens this game's progress map and keeps the map's info button in step with bottom-panel and
 * autospin state. By default the bottom panel is disabled at initialization and an open-map
 * request is published on the slot state init event. The panel is enabled again when the map
 * service reports an active progress map. A counter pairs panel disable and enable signals, while
 * a forced flag set during autospins keeps the button disabled. Unavailability messages whose skin
 * id matches this game open the arena; for the map service, a generic error popup is shown first.
 * WithOpenMapOnInit must be called before initialization to change this startup behaviour.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.EventBusExtensions;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using Autofac;
using EventBus;
using Evtero.Ext;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.EventBusExtensions.Events.Minigame;
using BRITEVEX.EventBusExtensions.Params;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;

namespace BRITEVEX.Machines.Slots.Components.ProgressMap
{
    public class ProgressMapComponent : SlotComponentBase
    {
        protected readonly IEventBusSubscriber _eventBusSubscriber;

        private readonly MachinesEventAggregator _machinesEventAggregator;

        private readonly IOverlayFactory _overlayFactory;

        private readonly IEventBusPublisher _publisher;

        private readonly IReelStateProvider _reelStateProvider;

        private readonly UIFactory _uiFactory;

        /// <summary>
        /// Counts outstanding bottom-panel disables. The button is disabled on the step from 0 to 1
        /// and enabled only when the count returns to 0.
        /// </summary>
        private int _disableBottomPanelCounter;

        /// <summary>
        /// Set while autospins run; EnableInfoButton does nothing while it is true.
        /// </summary>
        private bool _forcedDisable;

        private ButtonNode _iButton;

        private IDisposable _subscribe;

        /// <summary>
        /// Read by OnInitialize and again by HandleEvent for each incoming event.
        /// </summary>
        private bool _openMapOnInit = true;

        public ProgressMapComponent(
            IEventBusPublisher publisher,
            MachinesEventAggregator machinesEventAggregator,
            IEventBusSubscriber eventBusSubscriber,
            IReelStateProvider reelStateProvider,
            IOverlayFactory overlayFactory,
            UIFactory uiFactory)
        {
            _publisher = publisher;
            _machinesEventAggregator = machinesEventAggregator;
            _eventBusSubscriber = eventBusSubscriber;
            _reelStateProvider = reelStateProvider;
            _overlayFactory = overlayFactory;
            _uiFactory = uiFactory;
        }

        public void WithOpenMapOnInit(bool openMap)
        {
            _openMapOnInit = openMap;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Found by a breadth-first search of the root scene for a node named "i_button".
            _iButton = GameEnvironment.RootScene.BfSearch<ButtonNode>("i_button");
            // These handlers are subscribed before DisableBottomPanel runs below, so the
            // component's own disable can be counted by BottomPanelDisabled.
            _machinesEventAggregator.DisableBottomPanel.Subscribe(BottomPanelDisabled);
            _machinesEventAggregator.EnableBottomPanel.Subscribe(BottomPanelEnabled);
            _reelStateProvider.StopIdle += DisableInfoButton;
            _reelStateProvider.StartAutospins += ForcedDisableInfoButton;
            _reelStateProvider.StopAutospins += ForcedEnableInfoButton;
            if (_openMapOnInit)
            {
                DisableBottomPanel();
            }

            // Wrapped in one composite so OnDispose can drop all four subscriptions with a single
            // call.
            _subscribe = new CompositeDisposable(new IDisposable[]
            {
                _eventBusSubscriber.Subscribe<int>("BRITEVEX.ProgressMap", "ActiveProgressMap", skinId => { EnableBottomPanel(); }),
                _eventBusSubscriber.Subscribe<MiniGameEventData>(
                    "BRITEVEX.MiniGameService",
                    "OneClickMiniGameServiceUnavailable",
                    OnMiniGameFailed),
                _eventBusSubscriber.Subscribe<MiniGameEventData>(
                    "BRITEVEX.MiniGameService",
                    "OneClickMiniGameResourcesUnavailable",
                    OnMiniGameResourcesUnavailable),
                _eventBusSubscriber.Subscribe<int>("BRITEVEX.ProgressMap", "MapServiceUnavailable", MapServiceUnavailable)
            });
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Clicks are handled only between OnStart and OnStop.
            _iButton.Clicked += ShowInfo;
        }

        protected override void OnStop()
        {
            _iButton.Clicked -= ShowInfo;
            base.OnStop();
        }

        protected override void OnDispose()
        {
            _machinesEventAggregator.DisableBottomPanel.Unsubscribe(BottomPanelDisabled);
            _machinesEventAggregator.EnableBottomPanel.Unsubscribe(BottomPanelEnabled);
            _reelStateProvider.StopIdle -= DisableInfoButton;
            _reelStateProvider.StartAutospins -= ForcedDisableInfoButton;
            _reelStateProvider.StopAutospins -= ForcedEnableInfoButton;
            _publisher.Publish("BRITEVEX.ProgressMap", "CleanProgressMapCache", GameId);
            _subscribe.Dispose();
        }

        protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent e)
        {
            // The open request is sent only on a slot state init event and only when opening on
            // init is enabled; base handling runs in every case.
            if (_openMapOnInit && e is SlotStateInitEvent)
            {
                _publisher.Publish("BRITEVEX.ProgressMap", "OpenProgressMap", new OpenProgressMapParams(GameId, silent: false));
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// Example: two disables take the count to 2 and disable the button once. The first enable
        /// leaves 1 and the button stays disabled. The second enable reaches 0 and re-enables the
        /// button.
        /// </summary>
        private void BottomPanelDisabled()
        {
            if (_disableBottomPanelCounter == 0)
            {
                DisableInfoButton();
            }

            _disableBottomPanelCounter++;
        }

        private void BottomPanelEnabled()
        {
            _disableBottomPanelCounter--;
            // The count is clamped at zero, so an unmatched enable cannot leave it at -1. At -1,
            // the next disable would not hit 0 and would not disable the button.
            if (_disableBottomPanelCounter < 0)
            {
                _disableBottomPanelCounter = 0;
            }

            if (_disableBottomPanelCounter == 0)
            {
                EnableInfoButton();
            }
        }

        private void ShowInfo()
        {
            // The button is disabled before the info request is published with this game's id.
            DisableInfoButton();
            _publisher.Publish("BRITEVEX.ProgressMap", "OpenProgressMapInfo", GameId);
        }

        private void DisableBottomPanel()
        {
            // The cheat area is switched together with the bottom panel.
            _machinesEventAggregator.DisableBottomPanel.Raise();
            _machinesEventAggregator.DisableCheatArea.Raise();
        }

        private void EnableBottomPanel()
        {
            _machinesEventAggregator.EnableBottomPanel.Raise();
            _machinesEventAggregator.EnableChaetArea.Raise();
        }

        private async void OnMiniGameFailed(MiniGameEventData data)
        {
            // Only messages for this game's skin id are acted on; others are ignored.
            if (data.SkinId == GameId)
            {
                GameEnvironment.SlotEventDispatcher.Bubble(OpenArenaEvent.Default);
            }
        }

        private void ForcedEnableInfoButton()
        {
            _forcedDisable = false;
            EnableInfoButton();
        }

        private void ForcedDisableInfoButton()
        {
            _forcedDisable = true;
            DisableInfoButton();
        }

        private void EnableInfoButton()
        {
            // The Disabled flag and the state-machine event are always set together, so the
            // button's behaviour and look agree.
            if (!_forcedDisable)
            {
                _iButton.Disabled = false;
                _iButton.PostStateMachineEvent("up");
            }
        }

        private void DisableInfoButton()
        {
            _iButton.Disabled = true;
            _iButton.PostStateMachineEvent("dis");
        }

        private async void MapServiceUnavailable(int skinId)
        {
            if (skinId == GameId)
            {
                // The arena opens only after the popup task completes.
                await ShowGenericErrorPopup();
                GameEnvironment.SlotEventDispatcher.Bubble(OpenArenaEvent.Default);
            }
        }

        private Task ShowGenericErrorPopup()
        {
            // With no live view context, no popup is shown and a completed task is returned, so
            // the caller goes straight on to the arena. Otherwise the popup runs in a child
            // context tied to StopToken.
            if (ViewContext.IsAlive)
            {
                return this.CreateAndShowPopup(
                    _overlayFactory,
                    () => _uiFactory.CreateAndInitialize<GenericErrorPopup>(),
                    ViewContext.CreateChild(StopToken));
            }

            return Task.CompletedTask;
        }

        private void OnMiniGameResourcesUnavailable(MiniGameEventData miniGameEventData)
        {
            if (miniGameEventData.SkinId == GameId)
            {
                GameEnvironment.SlotEventDispatcher.Bubble(OpenArenaEvent.Default);
            }
        }
    }
}
