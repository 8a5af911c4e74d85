/*
 * Builds trees of feature executers from parsed JSON animation configs by looking up each object's
 * "type" string in a dictionary of factories. CreatExecutes walks the top-level entries, and
 * Parser recurses through nested objects and arrays. The series, parallel and loop factories call
 * back into Parser to build their children. Factories read the dependency fields when they run,
 * not when they are registered, so the services must be supplied through Init (and optionally
 * AddConfExec) before parsing. Each executer Parser creates is initialised with the shared pulse,
 * resource manager, animation manager and repository right after construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using EventBus;
using JsonParser.Contract;
using Evtero;
using ReelsEngine;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Settings;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using BRITEVEX.Machines.SlotEngine.Builders;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    /// <summary>
    /// The instance keeps its factory registry and injected services between calls, so one Init can
    /// serve any number of CreatExecutes calls.
    /// </summary>
    public class ConfAnimationParser
    {
        /// <summary>
        /// Stays 0 until the full Init runs; it is passed to the bonus and minigame request
        /// executers.
        /// </summary>
        private int _gameId;
        /// <summary>
        /// Together with _resourceManager and _animationRepository, this is handed to every
        /// executer through Parser's Init call. The full Init sets it, and AddConfExec can also
        /// fill it while it is still null.
        /// </summary>
        private IFramePulse _pulse;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Either Init overload sets this field; AddConfExec never touches it.
        /// </summary>
        private AnimationManager _animationManager;
        /// <summary>
        /// These services are captured by the factory lambdas of the builder constructor and read
        /// only when a factory is invoked.
        /// </summary>
        private IOverlayFactory _loadingOverlayFactory;
        private IViewContext _viewContext;
        private AnimationRepository _animationRepository;
        private IEventBusService _eventBus;
        
        /// <summary>
        /// Each key is a config "type" value. Each factory receives the JSON object and the
        /// caller's list; the built-in factories ignore the list. The reference is readonly, but
        /// AddConfExec can still add or replace entries.
        /// </summary>
        private readonly Dictionary<string, Func<object, List<IFeatureExecuter>, IFeatureExecuter>> _execMapFunc;
        /// <summary>
        /// Optional and only read by ShowMode; it is null when Init's last argument is omitted.
        /// </summary>
        private MachinePopupSharingSettings _machinePopupSharingSettings;
        private IGameApi _gameApi;
        private IExecutionStrategies _executionStrategies;
        private MachinesExecutionStrategies _machinesExecutionStrategies;
        private IBalanceProvider _balanceProvider;
        /// <summary>
        /// The reel-related factories receive the collection itself. The iconAnimation factory
        /// reads element 0 lazily.
        /// </summary>
        private ReadOnlyCollection<ReelEngine> _reelEngines;

        /// <summary>
        /// Registers only the three composite types. Any leaf type must be added through
        /// AddConfExec, or Parser throws when it meets one.
        /// </summary>
        public ConfAnimationParser()
        {
            this._execMapFunc = new Dictionary<string, Func<object, List<IFeatureExecuter>, IFeatureExecuter>>
            {
                {"series", CreateSeries},
                {"parallel", CreateParallel},
                {"loop", CreateLoop},
            };
        }

        /// <summary>
        /// Merges extra factories into the registry. A colliding key, including "series",
        /// "parallel" or "loop", replaces the existing factory.
        /// </summary>
        public void AddConfExec(Dictionary<string, Func<object, List<IFeatureExecuter>, IFeatureExecuter>> map)
        {
            // Indexer assignment instead of Add, so a duplicate key overwrites the old entry
            // rather than throwing.
            foreach (var item in map)
                _execMapFunc[item.Key] = item.Value;

            // When the map is an ExecutorMap, it also carries services to reuse.
            var executorMap = map as ExecutorMap;
            if (executorMap != null)
            {
                // The ?? operator keeps a value that is already set. If the full Init ran first,
                // executorMap.Pulse is ignored. A later full Init overwrites whatever was taken
                // here.
                _pulse = _pulse ?? executorMap.Pulse;
                _resourceManager = _resourceManager ?? executorMap.ResourceManager;
                _animationRepository = _animationRepository ?? executorMap.AnimationRepository;
            }
        }

        /// <summary>
        /// Sets only the animation manager and leaves every other service as it was.
        /// </summary>
        public void Init(AnimationManager animationManager)
        {
            this._animationManager = animationManager;
        }

        /// <summary>
        /// Returns the same dictionary instance, so registrations made later through AddConfExec
        /// are visible through it.
        /// </summary>
        internal IReadOnlyDictionary<string, Func<object, List<IFeatureExecuter>, IFeatureExecuter>> ExecutorMap
        {
            get { return _execMapFunc; }
        }

        /// <summary>
        /// The builder is captured by several factory lambdas and passed to the executers that need
        /// it.
        /// </summary>
        public ConfAnimationParser(Builders.DataBuilder builder)
        {
            // Each lambda converts the fields it needs from the JSON object with Str, Bool or Int.
            // Service fields such as _gameApi are read when the lambda runs, so the values come
            // from the latest Init before parsing. iconAnimation wraps _reelEngines[0] in a Lazy,
            // so the indexing happens only when the executer reads Value, not at parse time.
            this._execMapFunc = new Dictionary<string, Func<object, List<IFeatureExecuter>, IFeatureExecuter>>
            {
                {"series", CreateSeries},
                {"parallel", CreateParallel},
                {"loop", CreateLoop},
                {
                    "requestStartBonusGame", (item, list) => new RequestStartBonusGameExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                        _gameId,
                        builder, _gameApi,
                        _loadingOverlayFactory, _viewContext, _executionStrategies, _machinesExecutionStrategies,
                        _eventBus)
                },
                {
                    "requestClickMinigameItem", (item, list) => new RequestClickMinigameItemExec(_gameId, builder, _gameApi, _viewContext, _executionStrategies, _machinesExecutionStrategies, _eventBus, _loadingOverlayFactory)
                },
                {
                    "requestClickBonusItem", (item, list) => new RequestClickBonusItemExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                        _gameId,
                        builder, _gameApi, _viewContext, _executionStrategies, _machinesExecutionStrategies, _eventBus, _balanceProvider)
                },
                {
                    "changeReelPosition", (item, list) => new ChangePositionOnReelActionExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["positions"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["reel"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["line"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["isWrapped"]))
                },
                {
                    "progressBarInterpolator", (item, list) => new ProgressBarInterpolatorExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["from"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["to"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["duration"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["size"]))
                },
                {
                    "setValue", (item, list) => new SetValueExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["property"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["value"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["nodeType"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["valueType"]))
                },
                {
                    "move", (item, list) => new MoveExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["to"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["duration"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["from"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["func"]))
                },
                {
                    "run", (item, list) => new RunExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["name"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["variant"]))
                },
                {
                    "disable", (item, list) => new DisableExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["disabled"]))
                },
                {
                    "add", (item, list) => new AddExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["holderId"]))
                },
                {
                    "setText", (item, list) => new SetTextExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["text"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["formatter"]), SlotEngineExt.Bool(SlotEngineExt.GetJObject(item)["multiText"]))
                },
                {
                    "animateTextProgress", (item, list) => new AnimateTextProgressExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["fromValue"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["toValue"]),  SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["duration"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), null, immediately: true, alwaysAnim:  SlotEngineExt.Bool(SlotEngineExt.GetJObject(item)["alwaysAnim"]))
                },
                {
                    "setState", (item, list) => new SetStateExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["state"]), SlotEngineExt.Bool(SlotEngineExt.GetJObject(item)["isWait"]))
                },
                {
                    "onClick", (item, list) => new OnClickExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["animId"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["index"]), builder)
                },
                {
                    "remove", (item, list) => new RemoveExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]))
                },
                {
                    "controlFeature", (item, list) => new WaitForEventExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["topicName"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["startEvent"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["waitEvent"]), _eventBus)
                },
                {
                    "showMode", this.ShowMode
                },
                {
                    "closeMode", (item, list) => new CloseArtExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]), SlotEngineExt.Bool(SlotEngineExt.GetJObject(item)["isShare"]))
                },
                {
                    "iconReplacer", (item, list) => new ReplaceIconsExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["gameField"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["reel"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["line"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["iconId"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["toIcon"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["fromIcons"]), _reelEngines)
                },
                {
                    "changeIconVisibility", (item, list) => new ChangeVisibilityIconExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["gameField"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["reel"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["line"]), SlotEngineExt.Bool(SlotEngineExt.GetJObject(item)["isVisible"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), _reelEngines)
                },
                {
                    "noWinLine", (item, list) => new NoWinLineOnViewReelsExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["gameField"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["iconIds"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["countLine"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["countReel"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["upperLine"]), _reelEngines)
                },
                {
                    "playSound", (item, list) => new PlaySoundExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]))
                },
                {
                    "setEvent", (item, list) => new SetEventExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["DDFeatureId"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["animationSet"]), _eventBus, SlotEngineExt.Bool(SlotEngineExt.GetJObject(item)["isWait"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["topics"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["startEvents"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["finishEvents"]))
                },
                {
                    "sendStringEvent", (item, list) => new SendStringEventExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["topic"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["event"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["message"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), _eventBus)
                },
                {
                    "saveVariable", (item, list) => new SaveVariableExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["saveAs"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["value"]), builder)
                },
                {
                    "startSectorWheelRotation", (item, list) => new StartSectorWheelRotationExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]),
                        SlotEngineExt.Int(SlotEngineExt.GetJObject(item)["sectorCount"]), SlotEngineExt.Bool(SlotEngineExt.GetJObject(item)["isClockwise"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["animationObjectName"]), builder)
                },
                {
                    "waitStopSectorWheelRotation", (item, list) => new WaitStopSectorWheelRotationExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["animationObjectName"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["stopSectorIndex"]), SlotEngineExt.Bool(SlotEngineExt.GetJObject(item)["disposeAnimationObject"]), builder)
                },
                {
                    "iconAnimation", (item, list) => new IconAnimationExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), new Lazy<ReelEngine>(() => _reelEngines[0]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["reel"]),
                        SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["line"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["anim"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["action"]))
                },
                {
                    "delay", (item, list) => new DelayExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["delay"]))
                },
                {
                    "stopSound", (item, list) => new StopSoundExec(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]))
                },
            };
        }

        /// <summary>
        /// Assigns every service unconditionally, overwriting anything AddConfExec filled in.
        /// machinePopupSharingSettings becomes null when omitted.
        /// </summary>
        public void Init(int gameId, IFramePulse pulse, ResourceManager resourceManager, AnimationManager animationManager, IOverlayFactory loadingOverlayFactory, IViewContext viewContext, AnimationRepository animationRepository, IEventBusService eventBus, IGameApi gameApi, IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, IBalanceProvider balanceProvider, ReadOnlyCollection<ReelEngine> reelEngines, MachinePopupSharingSettings machinePopupSharingSettings = null)
        {
            this._gameId = gameId;
            this._pulse = pulse;
            this._resourceManager = resourceManager;
            this._animationManager = animationManager;
            this._loadingOverlayFactory = loadingOverlayFactory;
            this._viewContext = viewContext;
            this._animationRepository = animationRepository;
            this._eventBus = eventBus;
            this._gameApi = gameApi;
            this._executionStrategies = executionStrategies;
            this._machinesExecutionStrategies = machinesExecutionStrategies;
            this._balanceProvider = balanceProvider;
            this._machinePopupSharingSettings = machinePopupSharingSettings;
            this._reelEngines = reelEngines;
        }

        /// <summary>
        /// Returns one root executer per top-level config, keyed by its "animId". The input must
        /// enumerate Dictionary&lt;string, object&gt; elements.
        /// </summary>
        public Dictionary<string, IFeatureExecuter> CreatExecutes(object json)
        {
            Dictionary<string, IFeatureExecuter> execs = new Dictionary<string, IFeatureExecuter>();
            // The foreach casts each element explicitly, so an element of another type throws
            // InvalidCastException.
            foreach (Dictionary<string, Object> config in (System.Collections.IEnumerable) json)
            {
                List<IFeatureExecuter> actions = new List<IFeatureExecuter>();
                // A config without "actionList" passes null to Parser.
                object jActActions = config.ContainsKey("actionList") ? config["actionList"] : null;
                this.Parser(jActActions, actions);

                // "animId" is required because the Dictionary indexer throws KeyNotFoundException
                // when it is missing. A repeated animId makes Add throw ArgumentException. A
                // missing cond or tag becomes null, whereas CreateLoop uses empty strings. This
                // root container is built here and not through Parser, so it does not get the Init
                // call.
                execs.Add(SlotEngineExt.Str(config["animId"]), new ContainerParallelExec(actions, config.ContainsKey("cond") ? SlotEngineExt.Str(config["cond"]) : null,
                        config.ContainsKey("tag") ? SlotEngineExt.Str(config["tag"]) : null));
            }

            return execs;
        }

        /// <summary>
        /// Factory for "showMode". It is a method rather than a lambda because it also calls
        /// InitExt on the result.
        /// </summary>
        private IFeatureExecuter ShowMode(object item, List<IFeatureExecuter> list)
        {
            var cond = SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]);
            var resId = SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]);
            var isShare = SlotEngineExt.Bool(SlotEngineExt.GetJObject(item)["isShare"]);
            var eventName = SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["eventName"]);
            var onCancel = SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["onCancel"]);
            var ignoreEsc = SlotEngineExt.Bool(SlotEngineExt.GetJObject(item)["ignoreEsc"]);
            var eventBus = _eventBus;
            var machinePopupSharingSettings = this._machinePopupSharingSettings;
            // Checks the token for null before converting it, so a missing "isBackToLobby" yields
            // false.
            var shouldGoBack = SlotEngineExt.GetJObject(item)["isBackToLobby"] != null && SlotEngineExt.Bool(SlotEngineExt.GetJObject(item)["isBackToLobby"]);


            var openArtExec = new OpenArtExec(cond, resId, isShare, eventName, onCancel, ignoreEsc, eventBus, machinePopupSharingSettings, shouldGoBack);
            // InitExt supplies the view context; Parser then calls Init on the same object after
            // this factory returns.
            openArtExec.InitExt(_viewContext);
            return openArtExec;
        }

        /// <summary>
        /// Parses "anim", a single object or an array, into a fresh list that becomes the children
        /// of a sequential container.
        /// </summary>
        private IFeatureExecuter CreateSeries(object item, List<IFeatureExecuter> list)
        {
            List<IFeatureExecuter> series = new List<IFeatureExecuter>();
            this.Parser(SlotEngineExt.GetJObject(item)["anim"], series);
            // The only difference from CreateParallel is the container type built here.
            return new ContainerSeriesExec(series, SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["tag"]));
        }

        /// <summary>
        /// Builds children from "anim" the same way as CreateSeries, but wraps them in a parallel
        /// container.
        /// </summary>
        private IFeatureExecuter CreateParallel(object item, List<IFeatureExecuter> list)
        {
            List<IFeatureExecuter> series = new List<IFeatureExecuter>();
            this.Parser(SlotEngineExt.GetJObject(item)["anim"], series);
            return new ContainerParallelExec(series, SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["tag"]));
        }

        /// <summary>
        /// Builds the loop body from "anim" and reads the loop's settings as strings.
        /// </summary>
        private IFeatureExecuter CreateLoop(object item, List<IFeatureExecuter> list)
        {
            IFeatureExecuter parallel = null;
            IJsonToken arrAnimations = SlotEngineExt.GetJObject(item)["anim"];
            // When "anim" is missing, the body stays null and LoopExec receives null.
            if (arrAnimations != null)
            {
                List<IFeatureExecuter> series = new List<IFeatureExecuter>();
                this.Parser(arrAnimations, series);
                // The inner container gets empty cond and tag strings.
                parallel = new ContainerParallelExec(series, string.Empty, string.Empty);
            }

            return new LoopExec(parallel, SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["animType"]),
                SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["animId"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["list"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["processor"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["index"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["value"]));
        }

        /// <summary>
        /// Appends the executers built from data to list. It handles a JSON object, an array, or
        /// nested arrays of either, recursing for each array element.
        /// </summary>
        private void Parser(object data, List<IFeatureExecuter> list)
        {
            // Object branch: one config with a "type" that selects its factory.
            var jobj = SlotEngineExt.GetJObject(data);

            if (jobj != null)
            {
                IJsonObject config = jobj;
                string type = SlotEngineExt.Str(config["type"]);
                // If Str yields null for a missing type, ContainsKey throws ArgumentNullException
                // instead of reaching the message below.
                if (_execMapFunc.ContainsKey(type))
                {
                    // Composite factories call Parser before they return, so children are created,
                    // initialised and added to their own list before their parent. For example,
                    // {"type":"series","anim":[{"type":"delay"},{"type":"playSound"}]} first adds
                    // the delay and sound executers to the series list, then the series container
                    // is initialised and added here.
                    var exec = _execMapFunc[type].Invoke(config, list);
                    // Applies to every executer the registry creates, including those from
                    // AddConfExec, using the service values current at this moment.
                    exec.Init(_pulse, _resourceManager, _animationManager, _animationRepository);
                    list.Add(exec);
                }
                else
                {
                    // An unknown type aborts the whole parse, so CreatExecutes returns nothing for
                    // the config set.
                    throw new ArgumentException("ConfigAnimatedParser: No Found Execute with type:" + type);
                }
            }

            // Checked independently of the object branch. Each element may be an object or another
            // array, so [[a,b],c] adds a, b and c in that order.
            var jarr = SlotEngineExt.GetJArray(data);
            if (jarr != null)
            {
                foreach (IJsonToken item in jarr)
                {
                    // Recursion passes the same list down, so nested arrays flatten into one level
                    // of siblings.
                    this.Parser(item, list);
                }
            }
        }
    }
}
