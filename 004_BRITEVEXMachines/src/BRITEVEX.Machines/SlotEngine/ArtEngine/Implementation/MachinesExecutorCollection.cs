/*
 * Maps configuration keys to factories that build art-engine executors. Init stores the game id,
 * frame pulse, resources, networking, strategy, balance, reel engine and dispatcher services in
 * fields, and GetExecutorMap returns lambdas that read those fields when invoked, so Init must run
 * before any factory is called. Each factory reads named properties from a configuration item as
 * JSON and passes them, mostly as raw strings, to an executor constructor; none of the factories
 * uses its list argument.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using EventBus;
using Evtero;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.SlotEventDispatcher;


namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class MachineExecutorCollection
    {
        #region Fields

        /// <summary>
        /// Game id passed to the three request executors.
        /// </summary>
        private int _gameId;
        /// <summary>
        /// Frame pulse handed to executors that build timed actions.
        /// </summary>
        private IFramePulse _pulse;
        /// <summary>
        /// Resource manager, used in the map only by changeReelPosition to look up nodes by id.
        /// </summary>
        private ResourceManager _resourceManager;
        /// <summary>
        /// Loading overlay factory, given to the start-bonus-game and minigame-click executors.
        /// </summary>
        private IOverlayFactory _loadingOverlayFactory;
        private IViewContext _viewContext;
        /// <summary>
        /// Event bus shared by all three request executors.
        /// </summary>
        private IEventBusService _eventBus;
        private readonly Dictionary<string, Func<object, List<IFeatureExecuter>, IFeatureExecuter>> _execMapFunc;
        /// <summary>
        /// Game API used by the three request executors.
        /// </summary>
        private IGameApi _gameApi;
        /// <summary>
        /// Both strategy sets go to each request executor.
        /// </summary>
        private IExecutionStrategies _executionStrategies;
        private MachinesExecutionStrategies _machinesExecutionStrategies;
        /// <summary>
        /// Balance provider, used only by requestClickBonusItem.
        /// </summary>
        private IBalanceProvider _balanceProvider;
        /// <summary>
        /// Reel engines indexed by game field number in the replacement, visibility and no-win-line
        /// executors.
        /// </summary>
        private ReadOnlyCollection<global::ReelsEngine.ReelEngine> _reelEngines;
        /// <summary>
        /// Dispatcher used only by startFeature.
        /// </summary>
        private ISlotEventDispatcher _slotEventDispatcher;

        #endregion

        /// <summary>
        /// Init only overwrites fields; calling it again changes the services seen by factories
        /// from earlier maps too, because the lambdas read this object's fields rather than copies.
        /// </summary>
        public void Init(
            int gameId, IFramePulse pulse, ResourceManager resourceManager, IOverlayFactory loadingOverlayFactory,
            IViewContext viewContext, IEventBusService eventBus, IGameApi gameApi,
            IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies,
            IBalanceProvider balanceProvider, ReadOnlyCollection<global::ReelsEngine.ReelEngine> reelEngines,
            ISlotEventDispatcher slotEventDispatcher)
        {
            // Init performs no null checks of its own.
            _gameId = gameId;
            _pulse = pulse;
            _resourceManager = resourceManager;
            _loadingOverlayFactory = loadingOverlayFactory;
            _viewContext = viewContext;
            _eventBus = eventBus;
            _gameApi = gameApi;
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;
            _balanceProvider = balanceProvider;
            // Every executor built from the map gets this same collection reference.
            _reelEngines = reelEngines;
            _slotEventDispatcher = slotEventDispatcher;
        }

        /// <summary>
        /// Each call returns a new dictionary whose lambdas capture builder and this; an executor
        /// is created only when its factory is invoked, one per call.
        /// </summary>
        public Dictionary<string, Func<object, List<IFeatureExecuter>, IFeatureExecuter>> GetExecutorMap(IDataBuilder builder)
        {
            // Nine keys are registered. GetJObject is called afresh for every property read, and
            // Str, Int and Bool convert the tokens. requestClickMinigameItem ignores the item
            // entirely, and the other two request keys read only cond. changeReelPosition passes
            // isWrapped as a string, which its executor parses with bool.TryParse. iconAnimation
            // wraps _reelEngines[0] in a Lazy, so that executor always drives the first game field
            // and reads the list only when it first builds an action.
            return new Dictionary<string, Func<object, List<IFeatureExecuter>, IFeatureExecuter>>
            {
                {
                    "requestStartBonusGame",
                    (item, list) =>
                        new RequestStartBonusGameExec(
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                            _gameId,
                            builder,
                            _gameApi,
                            _loadingOverlayFactory,
                            _viewContext,
                            _executionStrategies,
                            _machinesExecutionStrategies,
                            _eventBus)
                },
                {
                    "requestClickMinigameItem",
                    (item, list) =>
                        new RequestClickMinigameItemExec(
                            _gameId,
                            builder,
                            _gameApi,
                            _viewContext,
                            _executionStrategies,
                            _machinesExecutionStrategies,
                            _eventBus,
                            _loadingOverlayFactory)
                },
                {
                    "requestClickBonusItem",
                    (item, list) =>
                        new RequestClickBonusItemExec(
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                            _gameId,
                            builder,
                            _gameApi,
                            _viewContext,
                            _executionStrategies,
                            _machinesExecutionStrategies,
                            _eventBus,
                            _balanceProvider)
                },
                {
                    "changeReelPosition",
                    (item, list) =>
                        new ChangePositionOnReelActionExec(
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["resId"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["positions"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["reel"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["line"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["gameField"]),
                            _resourceManager,
                            _pulse,
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["isWrapped"]))
                },
                {
                    "startFeature",
                    (item, list) => new StartFeatureExecutor(SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]), SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["featureName"]), SlotEngineExt.Int(SlotEngineExt.GetJObject(item)["featureId"]), _slotEventDispatcher, _pulse)
                },
                {
                    "iconReplacer",
                    (item, list) =>
                        new ReplaceIconsExec(
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["gameField"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["reel"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["line"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["iconId"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["toIcon"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["fromIcons"]),
                            _reelEngines)
                },
                {
                    "changeIconVisibility",
                    (item, list) =>
                        new ChangeVisibilityIconExec(
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["gameField"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["reel"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["line"]),
                            SlotEngineExt.Bool(SlotEngineExt.GetJObject(item)["isVisible"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                            _reelEngines,
                            _pulse)
                },
                {
                    "noWinLine",
                    (item, list) =>
                        new NoWinLineOnViewReelsExec(
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["gameField"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["iconIds"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["countLine"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["countReel"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["upperLine"]),
                            _reelEngines)
                },
                {
                    "iconAnimation",
                    (item, list) =>
                        new IconAnimationExec(
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["cond"]),
                            (new Lazy<global::ReelsEngine.ReelEngine>(()=>this._reelEngines[0])),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["reel"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["line"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["anim"]),
                            SlotEngineExt.Str(SlotEngineExt.GetJObject(item)["action"]),
                            _pulse)
                }
                
            };
        }
    }
}
