/*
 * Wires the art engine into the slot machine lifecycle and turns configured triggers into
 * animations. InitData must run first: it stores the anims and res blocks, saves constants into
 * MainBuilder, and creates one FeatureEngine per trigger entry. It also files each featureId into
 * a trigger register at its level. OnInitialize then builds an ArtEngineContext, initializes the
 * engine and every feature with the start-game response, and subscribes to bonus and mini-game
 * events on the event bus. State machine callbacks, bus events and simple events all end in
 * BuildAnimation, which looks up a trigger id and starts the resulting action on the root scene.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using ArtEngine.Core.ArtEngine.Config;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using Autofac;
using Core.Controllers.Infra.Events;
using EventBus;
using JsonParser.Contract;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.Loader;
using Newtonsoft.Json;
using ReelsEngine;
using SYDENOR.Common.Settings;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Models.AutomationTest;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Constant;
using BRITEVEX.Machines.SlotEngine.Builders;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Implementation;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.EngineChoosers;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.SlotState;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.Machines.Slots.Teasers;
using BRITEVEX.Machines.Slots.Teasers.Initializer;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.SlotEventDispatcher;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Evtero.Fsm;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Core
{
    using Contracts = BRITEVEX.Contracts;
    /// <summary>
    /// Acts as a slot component, as the feature provider for GetFeatures and GetFeature, and as the
    /// owner of the trigger registry.
    /// </summary>
    public class ArtEngineComponent : SlotComponentBase, IFeatureProvider, IFeatureCore
    {
        /// <summary>
        /// Key format for triggers fired by simple events. For example, an event with id
        /// "SpinStarted" looks up the trigger "event_SpinStarted".
        /// </summary>
        public const string EventBusBuildAnimationTemplate = "event_{0}";

        /// <summary>
        /// Constructed from mainBuilder, which may be null.
        /// </summary>
        public ArtEngine Engine;
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("ArtEngineComponent");

        /// <summary>
        /// The config anims and res blocks, which InitData sets. They are copied into the context
        /// in OnInitialize, so InitData has to run before initialization.
        /// </summary>
        private object _confDataAnims;
        private object _confDataRes;
        /// <summary>
        /// Created in InitFeatureEngineData. OnInitialize, GetFeatures, GetFeature and OnDispose
        /// all iterate it, so they rely on InitData having run.
        /// </summary>
        private List<FeatureEngine.Implementation.FeatureEngine> _features;


        private readonly IEventBusService _eventBus;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly UserSettingsProvider _machinePopupSharingSettings;
        private readonly ArtEngineBuilderRegistrationComponent _artEnginebuilders;
        private readonly IGameApi _gameApi;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly MachinesExecutionStrategies _machinesExecutionStrategies;
        /// <summary>
        /// Optional shared data store. InitFeatureEngineData when "const" is present, EndBonusGame
        /// and EndMiniGame all dereference it directly, so those paths need it to be set.
        /// </summary>
        public readonly DataBuilder MainBuilder;
        private readonly Contracts.Common.IAutomationAPI _automationApi;
        private readonly IEnumerable<IArtBuilder> _builders;
        private readonly Contracts.Balance.IBalanceProvider _balanceProvider;
        private readonly ReelEngineComponent _reelEngineComponent;
        private readonly IRemoteAssetsHandler _assetsHandler;
        /// <summary>
        /// Bus subscriptions made in OnInitialize and released in OnDispose.
        /// </summary>
        private IDisposable _startBonusGameSubscription;
        private IDisposable _endBonusGameSubscription;
        private IDisposable _endMiniGameSubscription;
        /// <summary>
        /// Maps a trigger id to the register that holds its featureIds by level.
        /// </summary>
        private Dictionary<string, ArtEngineRegister> _triggerCollection;

        public ArtEngineComponent(
            IEventBusService eventBus,
            MachinesEventAggregator machinesEventAggregator,
            UserSettingsProvider machinePopupSharingSettings,
            ArtEngineBuilderRegistrationComponent artEnginebuilders,
            IGameApi gameApi,
            IOverlayFactory loadingOverlayFactory,
            IExecutionStrategies executionStrategies,
            MachinesExecutionStrategies machinesExecutionStrategies,
            Contracts.Balance.IBalanceProvider balanceProvider,
            ReelEngineComponent reelEngineComponent,
            IRemoteAssetsHandler assetsHandler,
            DataBuilder mainBuilder = null,
            Contracts.Common.IAutomationAPI automationAPI = null)
        {
            Engine = new ArtEngine(mainBuilder);

            _eventBus = eventBus;
            _machinesEventAggregator = machinesEventAggregator;
            _machinePopupSharingSettings = machinePopupSharingSettings;
            _artEnginebuilders = artEnginebuilders;
            _gameApi = gameApi;
            _loadingOverlayFactory = loadingOverlayFactory;
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;
            _balanceProvider = balanceProvider;
            _reelEngineComponent = reelEngineComponent;
            _assetsHandler = assetsHandler;
            MainBuilder = mainBuilder;
            _automationApi = automationAPI;
        }

        /// <summary>
        /// The order matters here. The context needs the config set by InitData. The engine is
        /// initialized before its resources are prepared. Features see the start response before
        /// ContextInitialized is published.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Reel engines and the slot event dispatcher are passed as functions, so builders
            // resolve them when they call them rather than at this point.
            var ctx = new ArtEngineContext { GameId = GameId, SceneFactory = SceneFactory,
                ConfDataRes = _confDataRes, ConfDataAnim = _confDataAnims, PopupsRootScene = (Evtero.Scene.V3.ContainerNode)Scenes.PopupsScene,
                RootScene = (Evtero.Scene.V3.ContainerNode)Scenes.ReelScene, GameViewContext = GameViewContext, GlobalViewContext = GlobalViewContext, LoadingOverlayFactory = _loadingOverlayFactory,
                DisposeToken = DisposeToken, EventBus = _eventBus, MachinesEventAggregator = _machinesEventAggregator,
                MachinePopupSharingSettings = _machinePopupSharingSettings, GameApi = _gameApi,
                ExecutionStrategies = _executionStrategies, MachinesExecutionStrategies = _machinesExecutionStrategies, GameEnvironment = GameEnvironment,
                BalanceProvider = _balanceProvider, GetReelEnginesFunc = GetReelEngines, GetSlotEventDispatcherFunc = GetLazySlotEventDispatcher };
            
            Engine.Init(ctx, _assetsHandler);
            Engine.PrepareResource(ctx.DisposeToken);

            // Casts the current response to StartGameResponseEx; any other response type throws
            // InvalidCastException.
            var response = (StartGameResponseEx)GameEnvironment.ResponseHolder.CurrentResponse;

            foreach (var feature in _features)
            {
                feature.Initialize(response);
            }
            MainBuilder?.OnInitialize(response);
            // Listeners on ContextInitialized receive the context only after every feature has
            // been initialized.
            _eventBus.Publish("ConfigEvents", "ContextInitialized", ctx);
            
            // Builds a fresh "StartBonusGame" animation on every BonusGameStarted event and starts
            // it on the root scene.
            _startBonusGameSubscription = _eventBus.Subscribe("ConfigEvents", "BonusGameStarted",
                (FeatureDtoEvent dtoEvent) => GameEnvironment.RootScene.StartActionAsync(this.BuildAnimation("StartBonusGame")));
            _endBonusGameSubscription = _eventBus.Subscribe<FeatureDtoEvent>("ConfigEvents", "BonusGameEnded", EndBonusGame);
            _endMiniGameSubscription = _eventBus.Subscribe<FeatureDtoEvent>("ConfigEvents", "MiniGameEndedSE", EndMiniGame);
            // The animation is supplied as a function, so BuildBonusToFreeSpin runs only when the
            // state machine asks for it.
            StateMachine.BonusToFreeSpin.SetLazyAnimation(BuildBonusToFreeSpin);
        }

        /// <summary>
        /// Returns the list of reel engines from a multi-engine component; otherwise wraps the
        /// single GameEnvironment reel engine in a one-item collection.
        /// </summary>
        private ReadOnlyCollection<ReelEngine> GetReelEngines()
        {
            if (_reelEngineComponent is MultiEngineReelEngineComponent mr)
            {
                return mr.ReelEngines;
            }
            else
            {
                return new ReadOnlyCollection<ReelEngine>(new[] { GameEnvironment.ReelEngine });
            }
        }
        
        
        protected override void OnStart()
        {
            base.OnStart();
            
            // Stores the stop token under "STOP_TOKEN" so that builders reading MainBuilder can
            // use it.
            if(MainBuilder is {})
                MainBuilder.Save("STOP_TOKEN", StopToken);

            // These handlers are detached in OnStop, which keeps starting and stopping balanced.
            StateMachine.InitToIdle.Finished += BuildInitToIdleAnimation;
            StateMachine.Idle.Entering += BuildIdleEnteringAnimation;
        }

        protected override void OnStop()
        {
            StateMachine.InitToIdle.Finished -= BuildInitToIdleAnimation;
            StateMachine.Idle.Entering -= BuildIdleEnteringAnimation;
        }

        /// <summary>
        /// AddInitAnimationsEvent plays the "AddInitAnimationsEventId" trigger and returns false
        /// without reaching the base handler. Any other SimpleEventWithId is first published on the
        /// bus under its own id, then its "event_"-prefixed trigger is built and started. Every
        /// event other than AddInitAnimationsEvent then continues to base.HandleEvent.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            if (SimpleEventWithId.IsSimpleEvent(e, "AddInitAnimationsEvent"))
            {
                GameEnvironment.RootScene.StartActionAsync(this.BuildAnimation("AddInitAnimationsEventId"));
                return false;
            }

            if (e is SimpleEventWithId simpleEvent)
            {
                FeatureDtoEvent dto = new FeatureDtoEvent() { SimpleEventData = simpleEvent };
                var eventId = simpleEvent.Id;

                // 1. Уведомляем (Пушим событие через EventBus)
                _eventBus.Publish("ConfigEvents", eventId, dto);

                // 2. Пытаемся проиграть зарегистрированную анимацию
                var anim = BuildAnimationForEventBus(eventId);
                // When nothing is registered for the id, BuildAnimationForEventBus returns an
                // EmptyIntervalAction, and that is started here.
                if (anim != null)
                {
                    GameEnvironment.RootScene.StartActionAsync(anim);
                }
            }

            return base.HandleEvent(e);
        }
        
        /// <summary>
        /// Expects the keys "anims", "res" and "triggers". A missing key throws
        /// KeyNotFoundException from the indexer; the explicit check only catches an "anims" entry
        /// that is present but null.
        /// </summary>
        public void InitData(Dictionary<string, object> data)
        {
            if (data["anims"] == null)
            {
                throw new ArtEngineException("ArtEngineComponent.InitData data.anims is null");
            }
            this._confDataAnims = data["anims"];
            this._confDataRes = data["res"];

            InitFeatureEngineData(data);
        }

        public void InitFeatureEngineData(Dictionary<string, object> data)
        {
            // Starts from a fresh pre-registered collection and a new feature list, so calling
            // this again replaces earlier registrations.
            _triggerCollection = TriggerCollectionConstant.CreateTriggerCollection(GetLazySlotEventDispatcher);
            _features = new List<FeatureEngine.Implementation.FeatureEngine>();

            // Each const entry is saved into MainBuilder under its own key.
            if (data.ContainsKey("const"))
            {
                foreach (var item in data["const"] as Dictionary<string, object>)
                {
                    MainBuilder.Save(item.Key, item.Value);
                }
            }
            
            // Each entry requires animId, featureId, isWait, trigger and level. The keys context,
            // builder and builderOnStartFeature are optional.
            foreach (var item in data["triggers"] as List<Dictionary<string, object>>)
            {
                var context = item.ContainsKey("context") ? item["context"] : null;
                var jObject = SlotEngineExt.GetJObject(context);

                var builder = item.ContainsKey("builder") ? item["builder"].Str() : string.Empty;
                // A missing or empty builder name falls back to EmptyBuilder;
                // builderOnStartFeature is handled the same way below.
                IArtBuilder builderFeature = builder != string.Empty ? _artEnginebuilders.GetArtBuilder(item["builder"].Str()) : new EmptyBuilder();
                var builderOnStart = item.ContainsKey("builderOnStartFeature") ? item["builderOnStartFeature"].Str() : string.Empty;
                IArtBuilder builderOnStartFeature = builderOnStart != string.Empty ? _artEnginebuilders.GetArtBuilder(item["builderOnStartFeature"].Str()) : new EmptyBuilder();

                // The feature's message combines the parsed context with MainBuilder.Updated,
                // which is null when there is no MainBuilder.
                var feature = new FeatureEngine.Implementation.FeatureEngine(Engine, item["animId"].Str(), item["featureId"].Str(), builderFeature, builderOnStartFeature, new CompositeMessage(new List<IDataMessage>()
                    {
                        jObject.ParseContext(), MainBuilder?.Updated
                    }), item["isWait"].Bool(), item["trigger"].Str(), _eventBus);

                // A trigger that is not pre-registered gets its own register, so any trigger name
                // in the config becomes buildable.
                if (!_triggerCollection.ContainsKey(item["trigger"].Str()))
                {
                    _triggerCollection.Add(item["trigger"].Str(), new ArtEngineRegister(new Lazy<ISlotEventDispatcher>(GetLazySlotEventDispatcher)));
                }
                
                // Level slots are created on first use. The level must lie between 0 and 9,
                // because each register has ten slots.
                if (_triggerCollection[item["trigger"].Str()].AnimLevelCollections[item["level"].Int()] == null)
                {
                    _triggerCollection[item["trigger"].Str()].AnimLevelCollections[item["level"].Int()] = new List<string>();
                }
                
                // For example, two entries with trigger "StartBonusGame", level 1 and featureIds
                // "a" and "b" give slot 1 the list [a, b], and those two play in parallel.
                _triggerCollection[item["trigger"].Str()].AnimLevelCollections[item["level"].Int()].Add(item["featureId"].Str());
                
                _features.Add(feature);
            }
        }

        private ISlotEventDispatcher GetLazySlotEventDispatcher()
        {
            return GameEnvironment.SlotEventDispatcher;
        }

        /// <summary>
        /// Builds a new action from the register on each call. An unknown trigger id is rethrown as
        /// an ArtEngineException that names the key.
        /// </summary>
        public AbstractIntervalAction BuildAnimation(string triggerId)
        {
            Log.Info($"ArtEngine triggerId: {triggerId}");
            try
            {
                return _triggerCollection[triggerId].Build();
            }
            catch (KeyNotFoundException e)
            {
                throw new ArtEngineException($"'{triggerId}' key not found", e);
            }
        }
        
        /// <summary>
        /// For example, eventId "X" checks "event_X" and builds it if it is registered; otherwise
        /// the result is an empty action rather than an exception.
        /// </summary>
        private AbstractIntervalAction BuildAnimationForEventBus(string eventId)
        {
            var registrationKey = string.Format(EventBusBuildAnimationTemplate, eventId);
            if (_triggerCollection.ContainsKey(registrationKey))
            {
                return BuildAnimation(registrationKey);
            }

            return new EmptyIntervalAction();
        }


        /// <summary>
        /// Returns a new array, so callers cannot change _features through it.
        /// </summary>
        public IFeature[] GetFeatures()
        {
            var iFeature = _features.ToArray();
            return iFeature;
        }

        /// <summary>
        /// Returns the first feature with a matching id, or null when there is none.
        /// </summary>
        public IFeature GetFeature(string featureId)
        {
            return _features.FirstOrDefault(a => a.FeatureId == featureId);
        }

        /// <summary>
        /// Reads the last bonus and mini-game responses from MainBuilder; either one may be null.
        /// The total win is 0 when no bonus response was stored. The values are sent down the
        /// component tree from Parent.
        /// </summary>
        private void EndBonusGame(FeatureDtoEvent dtoEvent)
        {
            var response = MainBuilder.Updated.TryGetMessage<CommonResponse>("LastBonusResponse", out var commonResponse)
                ? commonResponse : null;
            SpinMiniGameWinResponse miniGameClickResponse =
                MainBuilder.Updated.TryGetMessage<SpinMiniGameWinResponse>("LastMinigameResponse", out var spinMiniGameWinResponse) ? 
                    spinMiniGameWinResponse : null;
            
            double totaLwinAmount= response?.totalWin??0;
            
            Parent.DispatchDivingEvent(new BonusGameEndedEvent(393, totaLwinAmount, WinType.Normal, response, miniGameClickResponse,
                Parent.StopToken, false));
        }
        
        /// <summary>
        /// Rebuilds the features with the scatter response and shows the free spins indicator. It
        /// then sends both mini-game-ended events, adds any free spins won, and only then resumes
        /// the state machine, so the machine continues with the updated counts.
        /// </summary>
        private void EndMiniGame(FeatureDtoEvent dtoEvent)
        {
            GameEnvironment.SlotEventDispatcher.Dispatch(new SlotStateBaseEvent("RebuildAllFeatures", StateMachine.Scatter.CurrentResponse));
            GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId("ShowFreeSpinsIndicator"));

            Parent.DispatchDivingEvent(new SlotStateBaseEvent("MinigameEndedEvent", CurrentResponse,PreviousResponse));
            Parent.DispatchDivingEvent(new SlotStateBaseEvent("MinigameEndedEventSE", CurrentResponse,PreviousResponse));         
            
            SpinMiniGameWinResponse miniGameClickResponse =
                MainBuilder.Updated.TryGetMessage<SpinMiniGameWinResponse>("miniGameRawResp", out var spinMiniGameWinResponse) ? spinMiniGameWinResponse : null;
            // The "miniGameRawResp" message is optional; without it no free spins are added.
            if (miniGameClickResponse != null)
                AddFreeSpins(miniGameClickResponse);
            
            StateMachine.Resume();
        }
        
        /// <summary>
        /// Adds the chosen scatter feature's FreeSpins to four counters and copies the mode id and
        /// initial win. For example, with Choose=1, ScatterFeatures[1].FreeSpins=8 and Count=2,
        /// Count becomes 10. Choose must be a valid index into ScatterFeatures.
        /// </summary>
        private void AddFreeSpins(SpinMiniGameWinResponse miniGameClickResponse)
        {
            CurrentResponse.FreeSpins.Count += miniGameClickResponse.ScatterFeatures[miniGameClickResponse.Choose].FreeSpins;
            CurrentResponse.FreeSpins.IsBegin = true;
            
            CurrentResponse.FreeSpinsWon += miniGameClickResponse.ScatterFeatures[miniGameClickResponse.Choose].FreeSpins;
            CurrentResponse.InitialFsWinAmount = miniGameClickResponse.InitialFsWinAmount;
            CurrentResponse.TotalFreeSpins += miniGameClickResponse.ScatterFeatures[miniGameClickResponse.Choose].FreeSpins;
            CurrentResponse.FreeSpinModeId = miniGameClickResponse.FreeSpinModeId;
            CurrentResponse.FreeSpinsAmount += miniGameClickResponse.ScatterFeatures[miniGameClickResponse.Choose].FreeSpins;
        }
        
        /// <summary>
        /// Starts the animation without waiting for it to finish; the idle-entering handler below
        /// does the same.
        /// </summary>
        private void BuildInitToIdleAnimation()
        {
            var animation = BuildAnimation("StateMachine.InitToIdle.Finished");
            
            GameEnvironment.RootScene.StartActionAsync(animation);
        }

        private void BuildIdleEnteringAnimation()
        {
            var animation = BuildAnimation("StateMachine.Idle.Entering");
            
            GameEnvironment.RootScene.StartActionAsync(animation);
        }

        private AbstractIntervalAction  BuildBonusToFreeSpin()
        {
            return BuildAnimation("StateMachine.BonusToFreeSpin");
        }
        
        /// <summary>
        /// Releases the engine managers first and clears AnimationManager after disposing it. It
        /// then disposes each feature, the builder registry, the three bus subscriptions and the
        /// overlay factory when that factory is a RegularOverlayFactory.
        /// </summary>
        protected override void OnDispose()
        {
            Engine.ResourceManager.DisposeIfNotNull();
            Engine.AnimationManager.DisposeIfNotNull();
            Engine.AnimationManager = null;
            foreach (var feature in _features)
            {
                feature.Dispose();
            }

            _artEnginebuilders.DisposeIfNotNull();

            _startBonusGameSubscription.DisposeIfNotNull();
            _endBonusGameSubscription.DisposeIfNotNull();
            _endMiniGameSubscription.DisposeIfNotNull();
            
            (_loadingOverlayFactory as RegularOverlayFactory)?.Dispose();;
        }
    }
}
