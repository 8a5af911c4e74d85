/*
 * Routes slot-engine, slot-state, view-context and event-bus signals to a background-sound
 * orchestrator, which runs the configured sound action for each trigger. Configuration arrives
 * through InitData, which hands the raw data to BackgroundSoundConfigBuilder; that builder calls
 * SetConfiguration and SetResourcePath. A presenter may also be injected beforehand. OnInitialize
 * creates any missing presenter and orchestrator, builds the sound scene from the resource path,
 * gives the scene to the presenter and subscribes to internal-slot bus messages. OnStart and
 * OnStop attach and detach the engine, auto-spin and context-lock handlers in matching pairs, and
 * OnDispose releases the subscriptions and the orchestrator. Each handler passes a trigger id and
 * the current spin response to the orchestrator.
 */
using System;
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Abstract;
using BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Configure;
using BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Core;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound
{
    public class BackgroundSoundComponent : SlotComponentBase, IFeatureCore
    {
        private readonly MultiEngineReelEngineComponent _multiEngineReelEngineComponent;
        private readonly IFeatureAvailabilityByIdProvider _featureAvailabilityByIdProvider;
        private readonly Evtero.Game _game;
        private readonly IEventBusService _eventBusService;
        /// <summary>
        /// Bus subscription handles from OnInitialize; OnDispose disposes them.
        /// </summary>
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();

        private MachinesViewContext _globalViewContext;
        private BackgroundSoundOrchestrator _backgroundSoundOrchestrator;
        /// <summary>
        /// Optional injected presenter; if it is still null at initialization, a
        /// BackgroundSoundPresenter is created.
        /// </summary>
        private ISoundPresenter _backgroundSoundPresenter;
        private string _resourcePath;
        /// <summary>
        /// Map from trigger name to action, set by the config builder and handed to the
        /// orchestrator when it is built. Assigning a new map after the orchestrator exists does
        /// not reach it.
        /// </summary>
        private Dictionary<string, SoundActionConfig> _config;

        public BackgroundSoundComponent(MultiEngineReelEngineComponent multiEngineReelEngineComponent, IFeatureAvailabilityByIdProvider featureAvailabilityByIdProvider,
            Evtero.Game game, IEventBusService eventBusService)
        {
            _multiEngineReelEngineComponent = multiEngineReelEngineComponent;
            _featureAvailabilityByIdProvider = featureAvailabilityByIdProvider;
            _game = game;
            _eventBusService = eventBusService;
        }

        public void SetBackgroundSoundPresenter(ISoundPresenter backgroundSoundPresenter)
        {
            _backgroundSoundPresenter = backgroundSoundPresenter;
        }

        public void SetResourcePath(string path)
        {
            // A null or whitespace-only path falls back to "slot/sounds.object".
            _resourcePath = string.IsNullOrWhiteSpace(path) ? "slot/sounds.object" : path;
        }

        public void SetConfiguration(Dictionary<string, SoundActionConfig> config)
        {
            _config = config;
        }
        
        #region SlotComponentBase

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The cast throws InvalidCastException if the global view context is another type;
            // OnStart and OnStop rely on this field for lock events.
            _globalViewContext = (MachinesViewContext)GlobalViewContext;

            if (_backgroundSoundPresenter == null)
            {
                _backgroundSoundPresenter = new BackgroundSoundPresenter();
            }

            // Created only once; a repeated OnInitialize reuses the existing orchestrator and its
            // original sound manager.
            if (_backgroundSoundOrchestrator == null)
            {
                _backgroundSoundOrchestrator = new BackgroundSoundOrchestrator(new SoundManager(_backgroundSoundPresenter, _game.FramePulse), _config);
            }

            // Resources.Build receives a factory that creates the container scene from the same
            // path. The bundle is then fetched by that path and cast to ContainerNode for the
            // presenter, which reads its sound players from it.
            Resources.Build(_resourcePath, () => SceneFactory.CreateAndInitialize<ContainerNode>(_resourcePath));
            var bundle = Resources.Get(_resourcePath);
            _backgroundSoundPresenter.SetRootNode((ContainerNode)bundle);

            // The orchestrator gets the auto-spin state, the current response and the feature
            // provider only after the presenter has its root node.
            _backgroundSoundOrchestrator.SetAutoSpinInformation(GameEnvironment.SlotState);
            _backgroundSoundOrchestrator.Initialize(CurrentResponse);
            _backgroundSoundOrchestrator.SetManageableFeatureProvider(_featureAvailabilityByIdProvider);

            // ForceStopSound sends the stop trigger with the last argument true, while the
            // ordinary stop triggers pass false.
            _subscriptions.Add(_eventBusService.SubscribeSimple("InternalSlot", BackgroundSoundConstants.ForceStopSound, SpecialStopSound));
            _subscriptions.Add(_eventBusService.Subscribe<string>("InternalSlot", BackgroundSoundConstants.TriggerInternalLocked, InternalLocked));
            _subscriptions.Add(_eventBusService.Subscribe<string>("InternalSlot", BackgroundSoundConstants.TriggerInternalUnlocked, InternalUnlocked));
        }
        
        protected override void OnStart()
        {
            base.OnStart();

            GameEnvironment.SlotState.StopAutospins += OnStopAutospins;
            _multiEngineReelEngineComponent.SlotsStopped += OnAllSlotsStopped;
            _multiEngineReelEngineComponent.ReelAccelerated += OnReelAccelerated;

            _globalViewContext.ContextLocked += OnGlobalViewContextOnContextLocked;
            _globalViewContext.ContextUnlocked += OnGlobalViewContextOnContextUnlocked;
        }

        protected override void OnStop()
        {
            _globalViewContext.ContextLocked -= OnGlobalViewContextOnContextLocked;
            _globalViewContext.ContextUnlocked -= OnGlobalViewContextOnContextUnlocked;

            GameEnvironment.SlotState.StopAutospins -= OnStopAutospins;
            _multiEngineReelEngineComponent.SlotsStopped -= OnAllSlotsStopped;
            _multiEngineReelEngineComponent.ReelAccelerated -= OnReelAccelerated;

            base.OnStop();
        }

        /// <summary>
        /// Feature builder events update the orchestrator's feature data, then still go to the base
        /// handler, whose result is returned.
        /// </summary>
        protected override bool HandleEvent(global::Core.Controllers.Infra.Events.IEvent e)
        {
            if (e is FeatureBuilderEvent featureBuilderEvent)
            {
                _backgroundSoundOrchestrator.UpdateFeatureDto(featureBuilderEvent.FeaturesEventDto);
            }
            
            return base.HandleEvent(e);
        }

        protected override void OnDispose()
        {
            _subscriptions.DisposeAll();
            _subscriptions.Clear();
            _backgroundSoundOrchestrator.DisposeIfNotNull();

            base.OnDispose();
        }

        #endregion

        /// <summary>
        /// Auto-spins stopping and all reels stopping send the same stop trigger.
        /// </summary>
        private void OnStopAutospins()
        {
            _backgroundSoundOrchestrator.DoAction(BackgroundSoundConstants.TriggerStopId, CurrentResponse, false);
        }

        private void OnAllSlotsStopped(EngineInfo obj)
        {
            _backgroundSoundOrchestrator.DoAction(BackgroundSoundConstants.TriggerStopId, CurrentResponse, false);
        }

        /// <summary>
        /// Reel acceleration sends the spin trigger; the engine info and reel index are ignored.
        /// </summary>
        private void OnReelAccelerated(EngineInfo obj, int i)
        {
            _backgroundSoundOrchestrator.DoAction(BackgroundSoundConstants.TriggerSpinId, CurrentResponse, false);
        }

        private void OnGlobalViewContextOnContextLocked()
        {
            _backgroundSoundOrchestrator.DoAction(BackgroundSoundConstants.TriggerGlobalContextLockedId, CurrentResponse, false);
        }

        private void OnGlobalViewContextOnContextUnlocked()
        {
            _backgroundSoundOrchestrator.DoAction(BackgroundSoundConstants.TriggerGlobalContextUnlockedId, CurrentResponse, false);
        }

        private void SpecialStopSound()
        {
            _backgroundSoundOrchestrator.DoAction(BackgroundSoundConstants.TriggerStopId, CurrentResponse, true);
        }

        /// <summary>
        /// Lock and unlock keys from the bus are forwarded unchanged for the orchestrator to match.
        /// </summary>
        private void InternalLocked(string key)
        {
            _backgroundSoundOrchestrator.DoActionLockedByKey(CurrentResponse, key);
        }

        private void InternalUnlocked(string key)
        {
            _backgroundSoundOrchestrator.DoActionUnlockedByKey(CurrentResponse, key);
        }

        /// <summary>
        /// Creates a fresh builder on each call. The builder writes the action map and resource
        /// path back into this component, and OnInitialize reads both, so InitData must run before
        /// OnInitialize for them to apply.
        /// </summary>
        public void InitData(Dictionary<string, object> data) => (new BackgroundSoundConfigBuilder()).ApplyConfig(data, this);
    }
}
