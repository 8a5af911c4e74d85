/*
 * Turns configured feature sets into per-spin feature data and playable animations for a slot
 * game. InitData reads a configuration dictionary, may register a win-line feature set, builds
 * more feature sets from "DDFeature" JSON entries through name-keyed factory maps, and records the
 * slot event id that triggers re-analysis. OnInitialize then initializes every registered set with
 * one shared context. On slot state init, and on each listed base event, AnalyzeResponse runs each
 * set's detector, data builder and resource monitor, stores one FeatureBuilderInfo per set, and
 * dispatches a diving FeatureBuilderEvent. "StartDDFeature" bus events build an animation for the
 * named set, play it on a channel, and publish "FinishDDFeature" when the channel ends.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using Core.Controllers.Infra.Events;
    using Evtero;
    using Evtero.Actions;
    using Evtero.Actions.Interval;
    using AbstractIntervalAction = Evtero.Actions.AbstractIntervalAction;
    using Evtero.Ext;
    using SlotEngine;
    using BRITEVEX.Machines.Networking.Model;
    using JsonParser.Implementation;
    using JsonParser.Contract;
    using ResourceManagement_new;
    using SYDENOR.Common.Logging;
    using SlotEvents = Slots.Games.Common.SlotState.Events;
    using XLog;
    using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
    using Slots.Games.Common.Features.Abstract;
    using Slots.Games.Common.Features.Builders.FlyIcons;
    using Slots.Games.Common.Features.FeatureEvent;
    using Slots.Games.Common.Features.FeatureSets;
    using Slots.Games.Common.Features.JackpotIndication;
    using Slots.Games.Common.Features.JackpotShowPopup;
    using Slots.Games.Common.Features.ResourceMonitors;
    using Slots.Games.Common.Anticipation.Collision;
    using Slots.Games.Common.Anticipation.Contract;
    using Slots.Games.Common.Anticipation.Logic;
    using Slots.Games.Common.Anticipation.Presenter.Background;
    using Slots.Games.Common.Anticipation.Presenter.Contract;
    using Slots.Games.Common.Anticipation.Presenter.StoppedOrderReelSound;
    using Slots.Games.Common.Anticipation.Presenter.Twink;
    using Slots.Games.Common.Features.Detectors.Icons;
    using Slots.Games.Common.Features.ActionSources.FlyReferenceRenderObject;
    using Slots.Games.Common.Features.Dto;
    using Slots.Games.Common.Features.CompositeIconsFeatures.IconsAnimationFeature;
    using Slots.Games.Common.Features.CompositeIconsFeatures.IconsPredicate;
    using Slots.Components;
    using Slots.Components.Promotions;
    using Slots.Games.Common.AnimationPlayer;
    using Slots.Games.Common.Anticipation;
    using Slots.Games.Common.Features.WinLineCombination;
    using Slots.Games.Common.Features.WinLineCombination.Contract;
    using Slots.Games.Common.SlotState.Dto;
    using Slots.Components.MultiEngine;

    public abstract class FeatureBuilderComponentBase : SlotComponentBase,
                                                        IFeatureBuilderAnimation,
                                                        IFeatureBuilderLogWriter,
                                                        IAnalyzeResponse,
                                                        IFeatureBuilderInfo,
                                                        IFeatureBuilderAvailable,
                                                        IFeatureBuilderResource,
                                                        IFeatureCore
    {
        /// <summary>
        /// A single logger shared by all instances; it is used only by WriteFeatureToLog.
        /// </summary>
        private static readonly Logger Log = LogManager.Default.GetLogger("FeatureBuilderComponentBase");

        protected readonly Game Game;
        protected readonly BetManager BetManager;
        protected readonly IStartGameConfig StartGameConfig;
        protected readonly AnimationPlayerComponent AnimationPlayerComponent;
        protected readonly PromotionsRepositoryComponent PromotionsRepositoryComponent;
        /// <summary>
        /// Publishes "FinishDDFeature" when an animation started from the event bus finishes
        /// playing.
        /// </summary>
        protected readonly global::EventBus.IEventBusPublisher EventBusPublisher;
        private readonly global::EventBus.IEventBusSubscriber _eventBusSubscriber;
        private readonly ReelConfigComponent _reelConfigComponent;

        /// <summary>
        /// Maps each presenter "name" in an anticipation set's "presenters" array to its factory.
        /// Lookup uses the dictionary indexer, so a name that is not listed throws
        /// KeyNotFoundException while the configuration is parsed.
        /// </summary>
        private static Dictionary<string, Func<IJsonToken, IAnticipatorPresenter>>
            mapPresenter = new Dictionary<string, Func<IJsonToken, IAnticipatorPresenter>>
            {
                { "twink", CreateTwinkOnStopAnticipatorReelPresenter },
                { "stopPresenter", CreateStoppedOrderReelSoundOnStopAnticipatorPresenter },
                { "backgroundOnBounce", CreateBackgroundOnBounceAnimationAnticipatorPresenter }
            };

        /// <summary>
        /// Set from SlotStateInitEvent before the first analysis, and passed into every
        /// FeatureContext created afterwards.
        /// </summary>
        protected PositionOnReelsDto PositionOnReelsDto;

        /// <summary>
        /// Registration order sets the order of analysis and the order of FeatureBuilderInfos.
        /// Lookups by id return the first set with a matching Id.
        /// </summary>
        private List<FeatureSetBaseCore> _featureSets = new List<FeatureSetBaseCore>();
        /// <summary>
        /// Stays null until WithAnalyzeOnEvents is called. While it is null or empty, only
        /// SlotStateInitEvent triggers an analysis.
        /// </summary>
        private string[] _analyzeEventIds;
        /// <summary>
        /// Handle for the "StartDDFeature" subscription, released in OnDispose.
        /// </summary>
        private IDisposable _subscription;

        /// <summary>
        /// Replaced as a whole on each analysis and null before the first one. The array from the
        /// previous analysis is read while the next one is built, to supply the previous view dto.
        /// </summary>
        protected FeatureBuilderInfo[] FeatureBuilderInfos;
        /// <summary>
        /// Rebuilt at the start of each analysis, then read by detectors, data builders and every
        /// animation built later, until the next analysis replaces it.
        /// </summary>
        protected FeatureContext FeatureContext;

        /// <summary>
        /// Maps the "name" of each "DDFeature" entry read in InitData to the static factory that
        /// builds that feature set from the entry's JSON.
        /// </summary>
        private Dictionary<string, Func<IJsonToken, FeatureSetBase>> mapFeatureSetBase =
            new Dictionary<string, Func<IJsonToken, FeatureSetBase>>
            {
                { "anticipation", CreateAnticipatorSet },
                { "flyIcon", CreateFlyIconSet },
                { "jackpotIndication", CreateJackpotIndication },
                { "reelsJackpotShowPopup", CreatereelsJackpotShowPopup },
                { "defaultWinLinesFeatureSet", CreateDefaultWinLinesFeatureSet },
                { "stickyIconStickOnFeatureSet", CreateStickyIconStickOnFeatureSet },
                { "iconAnimationFeatureSet", CreateIconAnimationFeatureSet }
            };
        /// <summary>
        /// The subscription is created here, so RunnerFeature can receive "StartDDFeature" events
        /// as soon as the component is constructed. The handle is kept so OnDispose can end it.
        /// </summary>
        public FeatureBuilderComponentBase(Game game, BetManager betManager, IStartGameConfig startGameConfig, AnimationPlayerComponent animationPlayerComponent, PromotionsRepositoryComponent promotionsRepositoryComponent, global::EventBus.IEventBusSubscriber eventBusSubscriber, global::EventBus.IEventBusPublisher eventBusPublisher, ReelConfigComponent reelConfigComponent)
        {
            Game = game;
            this.BetManager = betManager;
            StartGameConfig = startGameConfig;
            AnimationPlayerComponent = animationPlayerComponent;
            PromotionsRepositoryComponent = promotionsRepositoryComponent;
            this._eventBusSubscriber = eventBusSubscriber;
            EventBusPublisher = eventBusPublisher;
            this._subscription = this._eventBusSubscriber.Subscribe<BRITEVEX.Machines.SlotEngine.ArtEngine.Exec.FeatureDtoEvent>("ConfigEvents", "StartDDFeature", RunnerFeature);
            this._reelConfigComponent = reelConfigComponent;
        }

        /// <summary>
        /// Queues the animation on the named channel, starts that channel, and registers a callback
        /// that receives the channel id when the channel finishes.
        /// </summary>
        private void PlayAnimationAndSubscribe(string channelId, AbstractIntervalAction animation,
            Action<string> action)
        {
            this.AnimationPlayerComponent
                .AnimationPlayer
                .AddInChannel(channelId, animation);

            this.AnimationPlayerComponent.AnimationPlayer.PlayChannel(channelId);
            this.AnimationPlayerComponent.AnimationPlayer.RegisterOnChannelFinished(channelId, action);
        }

        /// <summary>
        /// Uses dto.Hash as the channel id. The finish callback gets that id back and echoes it as
        /// Hash in "FinishDDFeature", with the same feature and animation ids, so a listener can
        /// match the finish event to its request. BuildAnimationById runs before anything plays, so
        /// an unknown feature id throws here.
        /// </summary>
        private void RunnerFeature(BRITEVEX.Machines.SlotEngine.ArtEngine.Exec.FeatureDtoEvent dto)
        {
            PlayAnimationAndSubscribe(dto.Hash,
                BuildAnimationById(dto.DDFeatureId, dto.AnimationSet),
                id =>
                {
                    // When the player's stop token is cancelled, the finish event is not
                    // published.
                    if (this.AnimationPlayerComponent.StopToken.IsCancellationRequested)
                    {
                        return;
                    }

                    this.EventBusPublisher.Publish("ConfigEvents", "FinishDDFeature", new BRITEVEX.Machines.SlotEngine.ArtEngine.Exec.FeatureDtoEvent()
                    {
                        Hash = id,
                        DDFeatureId = dto.DDFeatureId,
                        AnimationSet = dto.AnimationSet
                    });
                });
        }

        /// <summary>
        /// The two checks below are independent, and every event is still passed on to the base
        /// handler afterwards.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            if (e is SlotEvents.SlotStateInitEvent slotStateInitEvent)
            {
                // The position is stored before analysis because CreateFeatureContext copies it
                // into the new context. The first analysis uses StartGameResponse and passes no
                // previous response.
                this.PositionOnReelsDto = slotStateInitEvent.PositionOnReelsDto;
                AnalyzeResponse(StartGameResponse, null);
            }

            // A base event is analyzed only when its Id is one of the ids registered through
            // WithAnalyzeOnEvents; Array.IndexOf returns -1 when it is absent.
            if (e is SlotEvents.SlotStateBaseEvent slotStateBaseEvent && _analyzeEventIds != null && _analyzeEventIds.Length > 0 &&
                Array.IndexOf(_analyzeEventIds, slotStateBaseEvent.Id) > -1)
            {
                AnalyzeResponse(slotStateBaseEvent.CurrentResponse, slotStateBaseEvent.PreviousResponse);
                WriteToLog(string.Empty, $"Analyzed on event with id '{slotStateBaseEvent.Id}'.");
            }

            return base.HandleEvent(e);
        }

        protected override void OnInitialize()
        {
            // Base initialization runs first, then every registered feature set is initialized.
            base.OnInitialize();

            InitFeatureSets();
        }

        /// <summary>
        /// Throws InvalidOperationException if no analysis has run yet or if the id has no info.
        /// </summary>
        public IFeatureBuilderGeneralInfo GetFeatureBuilderInfoById(string featureId) =>
            GetFeatureBuilderInfoByIdCore(featureId);

        /// <summary>
        /// GetFeatureSetById throws for an unknown id. GetFeatureBuilderInfoByIdCore also throws
        /// when no analysis has run yet.
        /// </summary>
        public AbstractIntervalAction BuildAnimationById(string featureId, string animationId)
        {
            var featureSet = GetFeatureSetById(featureId);
            var featureBuilderInfo = GetFeatureBuilderInfoByIdCore(featureId);
            // A feature that was not detected in the last analysis gets an action that only logs
            // the refusal, and breaks into an attached debugger. The caller still receives a
            // playable action.
            if (!featureBuilderInfo.IsAvailable)
            {
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }

                return new FuncIntervalAction(() =>
                {
                    WriteToLog(featureId, $"Animation Set '{animationId}' can't be started because feature is not available.");
                }, true);
            }

            // Runs in sequence: a start log entry, the feature set's own animation for animationId
            // (built from the current info and context), then a finish log entry.
            return new SeriesAction(new FuncIntervalAction(() =>
                {
                    WriteToLog(featureId, $"Animation Set '{animationId}' started.");
                }, true),
                featureSet.ActionSource.GetAnimationById(animationId, featureBuilderInfo, FeatureContext),
                new FuncIntervalAction(() =>
                {
                    WriteToLog(featureId, $"Animation Set '{animationId}' finished.");
                }, false));
        }

        /// <summary>
        /// Availability is the detector's result from the last analysis. It throws under the same
        /// conditions as GetFeatureBuilderInfoById.
        /// </summary>
        public bool IsFeatureAvailableById(string featureId) =>
            GetFeatureBuilderInfoByIdCore(featureId).IsAvailable;
        
        /// <summary>
        /// An empty featureId writes a general message. Any other id, including null, is looked up
        /// with GetFeatureSetById, so an id that matches no registered set throws even though the
        /// call only logs.
        /// </summary>
        public void WriteToLog(string featureId, string logText, object data = null)
        {
            var featureSet = featureId != string.Empty
                ? GetFeatureSetById(featureId)
                : null;
            var compositeLog = featureSet?.ShouldWriteLog != null;

            WriteFeatureToLog(featureId, logText, data);
        }

        /// <summary>
        /// Because of the Conditional attribute, builds without DEV_BUILD drop calls to this
        /// method, including evaluation of their arguments. With Trace enabled, the message
        /// includes a dump of data. Otherwise it is logged at Debug level without data. For
        /// example, featureId "flyIcon" and text "started." produce "Feature Id: 'flyIcon'
        /// started."; an empty id adds no prefix.
        /// </summary>
        [Conditional("DEV_BUILD")]
        private void WriteFeatureToLog(string featureId, string logText, object data = null)
        {
            if (Log.IsEnabled(LogLevel.Trace))
            {
                Log.Trace(LogCategory.Machine,
                    $"{(featureId != string.Empty ? $"Feature Id: '{featureId}' " : featureId)}" +
                    logText +
                    $"{(data != null ? $", Data: {Environment.NewLine}{ApiCommunication.Utils.ObjectDumper.Dump(data)}" : string.Empty)}");
            }
            else
            {
                Log.Debug(LogCategory.Machine,
                    $"{(featureId != string.Empty ? $"Feature Id: '{featureId}' " : featureId)}" +
                    logText);
            }
        }

        /// <summary>
        /// Returns the first reference whose ResourceSource.ScenePath equals resourcePath exactly.
        /// It throws when the path is null or empty, or when no entry matches, so it never returns
        /// null.
        /// </summary>
        public ResourceReference GetResourceReferenceByPath(List<ResourceReference> resourceReferencesList, string resourcePath)
        {
            if (string.IsNullOrEmpty(resourcePath))
            {
                throw new InvalidOperationException("Resource path is null or empty.");
            }

            ResourceReference result = null;
            for (int i = 0; i < resourceReferencesList.Count; i++)
            {
                if (resourceReferencesList[i].ResourceSource.ScenePath == resourcePath)
                {
                    result = resourceReferencesList[i];
                    break;
                }
            }

            if (result == null)
            {
                throw new InvalidOperationException(
                    $"Can't find resource reference for path: '{resourcePath}'");
            }

            return result;
        }

        /// <summary>
        /// Collects every reference whose ScenePath equals the path, in list order. It throws
        /// instead of returning an empty array.
        /// </summary>
        public ResourceReference[] GetAllResourceReferencesByPath(List<ResourceReference> resourceReferencesList, string resourcePath)
        {
            if (string.IsNullOrEmpty(resourcePath))
            {
                throw new InvalidOperationException("Resource path is null or empty.");
            }

            var result = new List<ResourceReference>();
            for (int i = 0; i < resourceReferencesList.Count; i++)
            {
                if (resourceReferencesList[i].ResourceSource.ScenePath == resourcePath)
                {
                    result.Add(resourceReferencesList[i]);
                }
            }

            if (result.Count == 0)
            {
                throw new InvalidOperationException($"Can't find resource reference for path: {resourcePath}");
            }

            return result.ToArray();
        }

        public void WithAnalyzeOnEvents(params string[] slotBaseEventIds)
        {
            // Copies the ids into a new array, so later changes to the caller's array have no
            // effect. Each call replaces the ids from the previous call rather than adding to
            // them.
            this._analyzeEventIds = new string[slotBaseEventIds.Length];
            slotBaseEventIds.CopyTo(this._analyzeEventIds, 0);
        }

        /// <summary>
        /// Appends to the existing sets, so repeated calls accumulate. Duplicate ids are not
        /// rejected, and id lookups return the first match.
        /// </summary>
        public void WithFeatureSets(params FeatureSetBaseCore[] featureSets)
        {
            if (this._featureSets == null)
            {
                this._featureSets = new List<FeatureSetBaseCore>();
            }

            for (int i = 0; i < featureSets.Length; i++)
            {
                this._featureSets.Add(featureSets[i]);
            }

            WriteToLog(string.Empty, $"Created {this._featureSets.Count} featureSets.");
        }

        public void AnalyzeResponse(SpinResponseEx current, SpinResponseEx previous)
        {
            if (this._featureSets == null)
            {
                throw new InvalidOperationException("FeatureSets is null.");
            }

            WriteToLog(string.Empty, "Response analyze started.");

            // The context must be created first, because BuildFeatureBuilderInfo reads it for
            // detection and data building.
            this.FeatureContext = CreateFeatureContext(current, previous);

            // The new infos are collected in a local list and assigned only after all are built.
            // Until then, BuildFeatureBuilderInfo still sees the previous analysis in
            // FeatureBuilderInfos and can take each feature's earlier view dto from it.
            var featureBuilderInfos = new List<FeatureBuilderInfo>();
            for (int i = 0; i < this._featureSets.Count; i++)
            {
                var featureBuilderInfo = BuildFeatureBuilderInfo(this._featureSets[i]);
                featureBuilderInfos.Add(featureBuilderInfo);
            }

            this.FeatureBuilderInfos = featureBuilderInfos.ToArray();

            WriteToLog(string.Empty, $"Response analyze finished. Builded {this.FeatureBuilderInfos.Length} feature Infos.");

            // The event is dispatched only after FeatureBuilderInfos is replaced, so handlers that
            // query this component see the new results.
            SendEvent();
        }

        /// <summary>
        /// Override to give feature sets a derived context. The default combines both responses
        /// with the stored reel positions and the animation player.
        /// </summary>
        protected virtual FeatureContext CreateFeatureContext(SpinResponseEx current, SpinResponseEx previous) => new FeatureContext(current, previous, PositionOnReelsDto, AnimationPlayerComponent.AnimationPlayer);

        protected virtual FeatureBuilderInfo CreateFeatureBuilderInfo(string featureId, bool isAvailable, IFeatureModelDto dto, List<ResourceReference> loadedResources, IFeatureViewDto currentFeatureViewDto, IFeatureViewDto previousFeatureViewDto)
            => new FeatureBuilderInfo(featureId, isAvailable, dto, loadedResources, currentFeatureViewDto, previousFeatureViewDto, this);

        /// <summary>
        /// Passes this component for each of the three FeaturesEventDto arguments, so event
        /// receivers query feature info, availability and animations through this instance.
        /// </summary>
        protected virtual FeatureBuilderEvent CreateFeatureEvent() => 
            new FeatureBuilderEvent(new FeaturesEventDto(this, this, this));

        protected void InitFeatureSets()
        {
            if (_featureSets == null)
            {
                throw new NullReferenceException(
                    "There are no featureSets. Please add them via Configure or Remove FeatureBuilderComponent.");
            }

            // One initialize context is created and shared by all sets, which are initialized in
            // registration order.
            var initContext = CreateFeatureInitializeContext();
            for (int i = 0; i < this._featureSets.Count; i++)
            {
                this._featureSets[i].Initialize(initContext);
            }

            WriteToLog(string.Empty, $"Initialized {this._featureSets.Count} featureSets.");
        }

        protected abstract IFeatureInitializeContext CreateFeatureInitializeContext();

        protected void SendEvent()
        {
            // Parent must already be set, because the event is dispatched from the parent
            // component.
            base.Parent.DispatchDivingEvent(CreateFeatureEvent());

            WriteToLog(string.Empty, "Diving Event 'FeatureBuilderEvent' has been sent.");
        }

        protected FeatureSetBaseCore GetFeatureSetById(string featureId)
        {
            // Ids are compared with Equals against each set's Id, and the first match in
            // registration order wins.
            var res = this._featureSets.Find(f => f.Id.Equals(featureId));
            if (res == null)
            {
                throw new InvalidOperationException($"There is no FeatureSet with id '{featureId}'");
            }

            return res;
        }

        /// <summary>
        /// Model data, resources and view data are computed only for a detected feature. An
        /// undetected feature gets an info with IsAvailable false and every dto and resource list
        /// null.
        /// </summary>
        protected virtual FeatureBuilderInfo BuildFeatureBuilderInfo(FeatureSetBaseCore featureSet)
        {
            var featureId = featureSet.Id;
            var featureDetectResult = featureSet.Detector.Detect(this.FeatureContext);

            IFeatureModelDto dto = null;
            IFeatureViewDto currentFeatureViewDto = null;
            IFeatureViewDto previousFeatureViewDto = null;
            List<ResourceReference> loadedResources = null;

            WriteToLog(featureSet.Id, $"Feature detection: '{featureDetectResult}'");

            if (featureDetectResult)
            {
                dto = featureSet.DataBuilder.CalculateModelDto(this.FeatureContext);
                WriteToLog(featureSet.Id, "Feature Model Dto calculate is finished.", dto);

                // A set without a resource monitor leaves loadedResources null, even when it is
                // detected.
                if (featureSet.ResourceMonitor != null)
                {
                    loadedResources = featureSet.ResourceMonitor.GetLoadedResources(dto);
                    WriteToLog(featureSet.Id, "Feature resource loading is finished.");
                }

                // The view dto is derived from the model dto just computed, so the order of these
                // two data-builder calls matters.
                currentFeatureViewDto = featureSet.DataBuilder.CalculateViewDto(dto);
                WriteToLog(featureSet.Id, "Feature Current View Dto calculate is finished.", currentFeatureViewDto);

                if (FeatureBuilderInfos != null) // there are responses in history
                {
                    // The previous view is the current view stored for the same id in the last
                    // analysis. For example, if a feature is detected in both spin 1 and spin 2,
                    // spin 2's previous view is spin 1's current view. If it was not detected in
                    // spin 1, that view was null, so spin 2's previous view is null too.
                    var previousFeatureBuilderInfo = Array.Find(FeatureBuilderInfos, f => f.Id.Equals(featureId));
                    if (previousFeatureBuilderInfo != null)
                    {
                        previousFeatureViewDto = previousFeatureBuilderInfo.CurrentFeatureViewDto;
                    }
                }

                WriteToLog(featureSet.Id, "Feature Previous View Dto is ", previousFeatureViewDto);
            }
            else
            {
                WriteToLog(featureSet.Id,
                    "Feature data doesn't calculated, because feature hasn't been detected.");
            }

            return CreateFeatureBuilderInfo(featureId, featureDetectResult, dto, loadedResources, currentFeatureViewDto,
                previousFeatureViewDto);
        }

        /// <summary>
        /// Throws instead of returning null, both before the first analysis and for an id that has
        /// no info.
        /// </summary>
        protected FeatureBuilderInfo GetFeatureBuilderInfoByIdCore(string featureId)
        {
            if (this.FeatureBuilderInfos == null)
            {
                throw new InvalidOperationException("FeatureBuilderInfos array is null.");
            }

            var res = Array.Find(FeatureBuilderInfos, f => f.Id.Equals(featureId));
            if (res == null)
            {
                throw new InvalidOperationException($"There is no FeatureBuilderInfo with id '{featureId}'");
            }

            return res;
        }

        protected override void OnDispose()
        {
            // Each set's resource monitor is released through DisposeIfNotNull, so sets without a
            // monitor are skipped.
            foreach (var featureSet in this._featureSets)
            {
                featureSet.ResourceMonitor.DisposeIfNotNull();
            }

            this._subscription.DisposeIfNotNull();

            base.OnDispose();
        }

        /// <summary>
        /// Expected keys: optional "isWaysWinLines", "isMultiWinLines", "specialIconsWithSound",
        /// "withJoints" and "iconsOnGeneralWin", and required "DDFeature" and
        /// "minigameEndedEventId". The dictionary indexer throws KeyNotFoundException when a
        /// required key is missing.
        /// </summary>
        public void InitData(Dictionary<string, object> data)
        {
            data.TryGetValue("isMultiWinLines", out var isMultiWinLinesObj);
            data.TryGetValue("isWaysWinLines", out var isWaysWinLinesObj);
            // The ways win-line set takes priority. The multi win-line branch runs only when
            // "isWaysWinLines" is absent or converts to false.
            if (isWaysWinLinesObj != null && Convert.ToBoolean(isWaysWinLinesObj))
            {
                WithFeatureSets(
                    new MultiEngineWaysWinLinesFeatureSet(animationOnWinId: 1)
                );
            }
            else if (isMultiWinLinesObj != null && Convert.ToBoolean(isMultiWinLinesObj))
            {
                var winLinesMapping = _reelConfigComponent.GetWinLinesMapping();
                // The general stop win id is the number of win lines. For example, a mapping of 20
                // lines gives 20, which is one past the last line index.
                var generalStopWinId = winLinesMapping.Length;
                data.TryGetValue("specialIconsWithSound", out var specialIconsWithSoundObj);
                var specialIconsWithSound = specialIconsWithSoundObj != null
                    ? SlotEngineExt.GetIntArr(data["specialIconsWithSound"])
                    : null;
                data.TryGetValue("withJoints", out var withJoints);
                IIconsProvider iconsAnimationProvider = data.ContainsKey("iconsOnGeneralWin")
                    ? new DefaultIconsProvider(SlotEngineExt.GetIntArr(data["iconsOnGeneralWin"]))
                    : null;
                // When "withJoints" is absent it counts as true, and otherwise it is converted to
                // bool. A missing "iconsOnGeneralWin" or "specialIconsWithSound" passes null.
                WithFeatureSets(new MultiEngineWinLineCombinationFeatureSet(winLinesMapping,
                    iconsAnimationProvider, specialIconsWithSound, generalStopWinId, withJoints: withJoints == null || Convert.ToBoolean(withJoints)));
            }
            
            // Each entry's "name" selects a factory in mapFeatureSetBase. Each result is cast to
            // FeatureSetBaseCore and added directly to the list, so these additions are not logged
            // the way WithFeatureSets logs them.
            foreach (var json in SlotEngineExt.GetJArray(data["DDFeature"]))
            {
                object obj =
                    this.mapFeatureSetBase[json["name"].ToString()]
                        .Invoke(JsonConvert.ConvertObject(json));

                this._featureSets.Add((FeatureSetBaseCore)obj);
            }

            // Registers a single analysis trigger, replacing any ids set earlier.
            WithAnalyzeOnEvents(Convert.ToString(data["minigameEndedEventId"]));
        }
        
        /// <summary>
        /// Only the first element of the "config" array is read. Its duration, jackpot ids and
        /// pattern are required fields.
        /// </summary>
        private static FeatureSetBase CreateJackpotIndication(IJsonToken data)
        {
            var config = SlotEngineExt.GetJArray(data["config"]);

            int defaultReelsJackpotProgressAnimationDuration = SlotEngineExt.Int(config[0]["defaultReelsJackpotProgressAnimationDuration"]);
            int[] jackpotIds = config[0]["jackpotIds"].Select(x => x.ToObject<int>()).ToArray();
            string reelsJackpotPattern = SlotEngineExt.Str(config[0]["reelsJackpotPattern"]);

            return new JackpotIndicationFeatureSet(
                defaultReelsJackpotProgressAnimationDuration,
                jackpotIds,
                reelsJackpotPattern);
        }

        private static FeatureSetBase CreateDefaultWinLinesFeatureSet(IJsonToken arg)
        {
            // "specialIconsWithSound" is read from the entry as an int array, and null is passed
            // for the second argument.
            return new DefaultWinLinesFeatureSet(SlotEngineExt.GetIntArr(arg["specialIconsWithSound"]), null);
        }

        /// <summary>
        /// Both indices are optional. When a key is missing, the property keeps the value set by
        /// the StickyIconStickOnFeatureSet constructor.
        /// </summary>
        private static FeatureSetBase CreateStickyIconStickOnFeatureSet(IJsonToken json)
        {
            var jsonObj = SlotEngineExt.ParseJObject(json);
            var result = new StickyIconStickOnFeatureSet();
            if (jsonObj.ContainsKey("stickyIconIndex"))
            {
                var value = SlotEngineExt.Int(jsonObj["stickyIconIndex"]);
                result.StickyIconIndex = value;
            }
            
            if (jsonObj.ContainsKey("hidingIconIndex"))
            {
                var value = SlotEngineExt.Int(jsonObj["hidingIconIndex"]);
                result.HidingIconIndex = value;
            }

            return result;
        }
        
        /// <summary>
        /// "animateIconsIds" is required, and "gameFieldIndexes" is optional and stays null when
        /// absent. "shouldPlayIconSound" is true only when it is present and bool.Parse accepts its
        /// text as true.
        /// </summary>
        private static FeatureSetBase CreateIconAnimationFeatureSet(IJsonToken json)
        {
            var jsonObj = SlotEngineExt.ParseJObject(json);
            var animatedIconsIndexes = SlotEngineExt.GetIntArr(jsonObj["animateIconsIds"]);
            int[] gameFieldIndexes = null;
            if (jsonObj.ContainsKey("gameFieldIndexes"))
            {
                gameFieldIndexes = SlotEngineExt.GetIntArr(jsonObj["gameFieldIndexes"]);
            }

            jsonObj.TryGetValue("shouldPlayIconSound", out var shouldPlayIconSoundObj);

            jsonObj.TryGetValue("predicate", out var predicateObj);
            // The predicate text "combinations" or "lines" is replaced by the matching predicate
            // object. Any other value stays a raw JSON value, so the `as` cast below passes null,
            // just as it does when the key is absent.
            if (predicateObj != null)
            {
                if (SlotEngineExt.Str(predicateObj) == "combinations")
                {
                    predicateObj = new IsIconOnCombinationWinLinesPredicate();
                }
                else if (SlotEngineExt.Str(predicateObj) == "lines")
                {
                    predicateObj = new IsIconOnWinLinesPredicate();
                }
            }

            return new IconAnimationFeatureSet(animatedIconsIndexes, gameFieldIndexes,
                shouldPlayIconSoundObj != null && bool.Parse(shouldPlayIconSoundObj.ToString()),
                predicateObj as IIconPredicate);
        }
        
        private static FeatureSetBase CreatereelsJackpotShowPopup(IJsonToken data)
        {
            // Reads "jackpotIds" from the first "config" element only.
            var jackpotIds = SlotEngineExt.GetJArray(data["config"])[0]["jackpotIds"].Select(x => x.ToObject<int>()).ToArray();

            return new ReelsJackpotShowPopupFeatureSet(jackpotIds);
        }
        
        /// <summary>
        /// The first config element supplies the fly icon ids, the scene path and the set id. The
        /// same path is given to both the resource monitor and the action source, and the same ids
        /// drive both detection and data building.
        /// </summary>
        private static FeatureSetBase CreateFlyIconSet(IJsonToken data)
        {
            var flyConfig = SlotEngineExt.GetJArray(data["config"]);
            var flyIconsIds = flyConfig[0]["flyIconIds"].Select(x => x.ToObject<int>()).ToArray();

            var resourceMonitor = new SimpleResourceMonitor(new[]
            {
                SlotEngineExt.Str(flyConfig[0]["path"])
            });

            var dataBuilder = new FlyIconDataBuilder(
                flyIconsIds,
                new CustomReelLinePositionIconInfoProvider());

            var detector = new ReelsIconIndexFeatureDetector(flyIconsIds);

            var flyRenderReferenceObjectActionSource = new FlyRenderReferenceObjectActionSource(
                SlotEngineExt.Str(flyConfig[0]["path"]), -1);

            return new ContainerFeaturesConfig(SlotEngineExt.Str(flyConfig[0]["id"]), resourceMonitor, flyRenderReferenceObjectActionSource,
                detector, dataBuilder);
        }

        /// <summary>
        /// Builds presenters from the "presenters" array by name, one AnticipationBaseTypeConfig
        /// per "config" element, and one geometry model per "GameFieldGeometryModel" element. Every
        /// listed config field is read with ToObject, so each config element must contain all of
        /// them.
        /// </summary>
        private static FeatureSetBase CreateAnticipatorSet(IJsonToken data)
        {
            var presenters = data["presenters"];
            // The presenter count comes from the token itself, and a missing token gives zero
            // presenters.
            int length = presenters == null ? 0 : presenters.Count();
            IAnticipatorPresenter[] anticipatorReelPresenter = new IAnticipatorPresenter[length];
            var presentersArr = SlotEngineExt.GetJArray(data["presenters"]);            
            for (int i = 0; i < length; i++)
            {
                anticipatorReelPresenter[i] =  mapPresenter[presentersArr[i]["name"].ToString()].Invoke(JsonConvert.ConvertObject(presentersArr[i]));
            }

            var config = SlotEngineExt.GetJArray(data["config"]);
            var anticipatorTypeConfigs = new AnticipationBaseTypeConfig[config.Count()];
            for (int i = 0; i < config.Count(); i++)
            {
                var obj = new AnticipationBaseTypeConfig();
                obj.TargetIconIds = config[i]["TargetIconIds"].Select(a=>a.ToObject<int>()).ToList();
                obj.PossibleIconsAmountPerReels = config[i]["PossibleIconsAmountPerReels"].Select(a => a.ToObject<int>()).ToList();
                obj.GameFieldId = config[i]["GameFieldId"].ToObject<int>();
                obj.AnticipatorId = config[i]["AnticipatorId"].ToObject<int>();
                obj.Priority = config[i]["Priority"].ToObject<int>();
                obj.IconsNumForWin = config[i]["IconsNumForWin"].ToObject<int>();
                obj.IconsMinNumForAnticipation = config[i]["IconsMinNumForAnticipation"].ToObject<int>();
                obj.SpinSpeed = config[i]["SpinSpeed"].ToObject<int>();
                obj.IconsMinNumForAnticipation = config[i]["IconsMinNumForAnticipation"].ToObject<int>();
                obj.AdditionalTimeInContinuous = config[i]["AdditionalTimeInContinuous"].ToObject<int>();
                obj.AnticipationAccelerateTime = config[i]["AnticipationAccelerateTime"].ToObject<int>();
                anticipatorTypeConfigs[i] = obj;
            }
            
            var gameFieldGeometryConfigs = SlotEngineExt.GetJArray(data["GameFieldGeometryModel"]);
            var anticipationGameFieldGeometryModels = new List<GameFieldGeometryModel>();
            foreach (var methodStorage in gameFieldGeometryConfigs)
            {
                var methodConfig = new GameFieldGeometryModel();
                methodConfig.GameFieldIndex = methodStorage["GameFieldIndex"].ToObject<int>();
                methodConfig.ReelsAmount = methodStorage["ReelsAmount"].ToObject<int>();
                anticipationGameFieldGeometryModels.Add(methodConfig);
            }

            var anticipationFeatureSet = new AnticipationFeatureSet(anticipatorTypeConfigs, anticipationGameFieldGeometryModels);
            anticipationFeatureSet.SetAnticipatorPresenters(anticipatorReelPresenter);
            // The collision data builder is optional. When it is present, its name selects the
            // builder through GetCollisionBuilder.
            if (data["collisionDataBuilder"] != null)
            {
                anticipationFeatureSet.ExtendDataBuilder(null, GetCollisionBuilder(data["collisionDataBuilder"].ToObject<string>()), null);
            }

            return anticipationFeatureSet;
        }

        /// <summary>
        /// The names match the builder class names. Any other name falls back to
        /// SimpleCollisionAnticipationDataBuilder, so an unknown name is not reported.
        /// </summary>
        private static ICollisionAnticipationDataBuilder GetCollisionBuilder(string collisionName)
        {
            switch (collisionName)
            {
                case nameof(SimpleCollisionAnticipationDataBuilder):
                {
                    return new SimpleCollisionAnticipationDataBuilder();
                }
                case nameof(AggregateAnticipationCollisionDataBuilder):
                {
                    return new AggregateAnticipationCollisionDataBuilder();
                }
            }

            return new SimpleCollisionAnticipationDataBuilder();
        }

        /// <summary>
        /// Both keys are optional. "twinkPattern" falls back to the built-in pattern string, and
        /// anticipator ids stay null when "anticipatorsIds" is absent.
        /// </summary>
        private static IAnticipatorPresenter CreateTwinkOnStopAnticipatorReelPresenter(IJsonToken json)
        {
            var jsonObj = SlotEngineExt.ParseJObject(json);
            int[] anticipators = null;
            if (jsonObj.ContainsKey("anticipatorsIds"))
            {
                anticipators = SlotEngineExt.GetIntArr(jsonObj["anticipatorsIds"]);
            }
            
            return new TwinkOnStopAnticipatorReelPresenter(
                jsonObj.ContainsKey("twinkPattern") ? SlotEngineExt.Str(jsonObj["twinkPattern"]) : "twink_reel_{2}_iconid_{3}",
                anticipators
                );
        }
        
        private static IAnticipatorPresenter CreateStoppedOrderReelSoundOnStopAnticipatorPresenter(IJsonToken data)
        {
            // "anticipatorsIds" is required here, and each element is converted to int.
            return new StoppedOrderReelSoundOnStopAnticipatorPresenter(
                data["anticipatorsIds"].Select(i => i.ToObject<int>()).ToArray()
                );
        }

        /// <summary>
        /// "anticipatorsIds" is required. A present "anticipatorPattern" is wrapped in a
        /// one-element array, and an absent one passes null. "useBackgroundHolder" is false unless
        /// it is present and parses as true.
        /// </summary>
        private static IAnticipatorPresenter CreateBackgroundOnBounceAnimationAnticipatorPresenter(IJsonToken json)
        {
            var jsonObj = SlotEngineExt.ParseJObject(json);

            var anticipators = SlotEngineExt.GetIntArr(jsonObj["anticipatorsIds"]);
            jsonObj.TryGetValue("anticipatorPattern", out var anticipatorPattern);
            jsonObj.TryGetValue("useBackgroundHolder", out var useBackgroundHolder);

            return new BackgroundOnBounceAnimationAnticipatorPresenter(
                anticipators,
                anticipatorPattern == null ? null : new[] { anticipatorPattern.ToString() },
                useBackgroundHolder != null && bool.Parse(useBackgroundHolder.ToString())
            );
        }
    }
}
