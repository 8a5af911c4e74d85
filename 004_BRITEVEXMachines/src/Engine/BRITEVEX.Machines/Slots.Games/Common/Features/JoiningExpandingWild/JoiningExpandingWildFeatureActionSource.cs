/*
 * Builds the on-screen animation for joining expanding wilds. The only animation set, "Start Set",
 * attaches the feature scene to a holder node, plays the wild animation, dispatches an
 * EnableMaxBetSpin event and then disposes the scene resource. OnInitialize must run before any
 * animation is built, because it stores the reel engines, holder nodes and event dispatcher that
 * StartFunc and its helpers read. Inside the animation, icon preparation for every wild info runs
 * in parallel with expand sounds and render-node state changes, which are chosen by distinct stack
 * heights and, optionally, by game field.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Controllers.Infra.Events;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using SYDENOR.Common.Logging;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.EntityReplacement;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using BRITEVEX.SlotEventDispatcher;
using XLog;
using SimpleEventWithId = BRITEVEX.SlotEventDispatcher.SimpleEventWithId;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild {
    public class JoiningExpandingWildFeatureActionSource : FeatureActionSourceBase {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(JoiningExpandingWildFeatureActionSource));

        private readonly string _featureScenePath;
        /// <summary>
        /// When zero, dto positions are used unchanged; otherwise CalculatePosition remaps them and
        /// divides by this value, so both of its callers test for zero first.
        /// </summary>
        private readonly int _countReelsForCorrectPosition;
        /// <summary>
        /// Indexed by game field; CalculatePosition subtracts the entry before remapping, so it
        /// needs an entry for every field that appears in the dto.
        /// </summary>
        private readonly int[] _gameFieldsStartPositions;
        private IReadOnlyList<ReelsEngine.ReelEngine> _reelEngines;
        private List<ContainerNode> _featureHolders;
        private ISlotEventDispatcher _slotEventDispatcher;

        /// <summary>
        /// Static so that the static GetSingleWildNode can read them; every constructor call
        /// overwrites both values.
        /// </summary>
        private static bool useSeparateHoldersForGameField;
        private static bool isUniqueIconForGameField;

        public JoiningExpandingWildFeatureActionSource(
            int countReelsForCorrectPosition, int[] gameFieldsStartPositions,
            bool useSeparateHolders, bool isUniqueIcon) {
            _countReelsForCorrectPosition = countReelsForCorrectPosition;
            _gameFieldsStartPositions = gameFieldsStartPositions;
            _featureScenePath = "slot/popups/expandingWild/scene.object";
            useSeparateHoldersForGameField = useSeparateHolders;
            isUniqueIconForGameField = isUniqueIcon;
        }

        protected override Dictionary<string, System.Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets() {
            return new Dictionary<string, System.Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> {
                {"Start Set", StartFunc}
            };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext) {
            // The explicit cast throws InvalidCastException if the context is not a
            // MultiEngineFeatureInitializeContext.
            var initializeContext = (MultiEngineFeatureInitializeContext) featureInitializeContext;
            _reelEngines = initializeContext.ReelEngines;
            SetFeatureHolders(initializeContext.RootScene);
            _slotEventDispatcher = initializeContext.EventDispatcher;
        }

        /// <summary>
        /// Builds the holder list that StartFunc indexes by game field: entry 0 is "holder_feature"
        /// when it is found, and later entries are the numbered holders.
        /// </summary>
        protected void SetFeatureHolders(ContainerNode rootScene) {
            _featureHolders = new List<ContainerNode>();
            var mainHolder = rootScene.BfSearch<ContainerNode>("holder_feature");
            if (mainHolder != null)
                _featureHolders.Add(mainHolder);

            // Searches holder_feature_1, holder_feature_2 and so on, and stops after the first
            // name that is not found; the result of that last search is added as well. If the main
            // holder exists, game field 1 maps to holder_feature_1.
            if (useSeparateHoldersForGameField) {
                var index = 0;
                do {
                    index++;
                    mainHolder = rootScene.BfSearch<ContainerNode>($"holder_feature_{index}");
                    _featureHolders.Add(mainHolder);
                } while (mainHolder != null);
            }
        }

        private AbstractIntervalAction StartFunc(
            IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext
        ) {
            // The same path is monitored by SimpleResourceMonitor in the feature set, and the
            // resource is disposed as the last step of the returned series.
            var scene = featureBuilderViewInfo.GetResourceReferenceByPath(_featureScenePath);
            var dto = ((JoiningExpandingWildFeatureModelDto) featureBuilderViewInfo.CurrentFeatureViewDto);
            // A null dto gives an action that only logs the error, so no scene is attached and no
            // event is dispatched.
            if (dto == null)
                return new FuncIntervalAction(
                    () => Log.Error(LogCategory.Machine, "JoiningExpandingWildFeatureModelDto == null")
                );


            // Only the first info's game field picks the holder, so all wilds of one spin are
            // shown in that one holder; the dto must hold at least one info here.
            var holder = useSeparateHoldersForGameField
                ? _featureHolders[dto.SlotsExpandingWildInfos.First().IndexGameField]
                : _featureHolders[0];

            // The steps run in order: the scene must be in a holder before it animates, and it is
            // disposed only after the event has been dispatched.
            return new QuickSeriesAction(
                new AddChildToHolderAction(holder, scene.Instance, true),
                FeatureAnimation(scene.Instance, dto, featureContext.PositionOnReelsDto),
                new DispatchEventAction(_slotEventDispatcher, new SimpleEventWithId("EnableMaxBetSpin"), true),
                new DisposeResourceAction(scene)
            );
        }

        private AbstractIntervalAction FeatureAnimation(
            AbstractNode scene, JoiningExpandingWildFeatureModelDto dto, PositionOnReelsDto positionOnReelsDto
        ) {
            // Heights are stack sizes; for example, infos with heights 3, 3 and 2 give {3, 2}, so
            // each sound or render node plays once per height, however many reels share it.
            var uniqueWildIconHeights = dto.SlotsExpandingWildInfos.Select(i => i.Height).Distinct().ToArray();
            var wildIconPrepareAction = PrepareWildIconsAction(scene, dto, positionOnReelsDto);
            var soundAction = GetSoundAction(scene, uniqueWildIconHeights);
            var rtAction = isUniqueIconForGameField
                ? GetRtByGameFieldAction(scene, dto)
                : GetRtAction(scene, uniqueWildIconHeights);

            // Icon preparation starts after a delay of 1, while the sounds and render changes
            // start at once.
            return new ParallelInterval(
                new SeriesAction(new DelayAction(1), wildIconPrepareAction), soundAction, rtAction
            );
        }

        private AbstractIntervalAction PrepareWildIconsAction(
            AbstractNode scene, JoiningExpandingWildFeatureModelDto dto, PositionOnReelsDto positionOnReelsDto
        ) {
            // One series per wild info, all run in parallel: move that info's wild node to its
            // first reel position, switch the node to "anim", then replace the symbol icons at all
            // its positions with ResultWildIconId.
            var builder = ParallelActionBuilder.CreateActionBuilder();
            foreach (var info in dto.SlotsExpandingWildInfos) {
                var gameFieldIndex = info.IndexGameField;
                var engine = _reelEngines[gameFieldIndex];
                // Only the first icon position places the wild node; GetPositions remaps all of
                // the positions for the icon replacement.
                var position = _countReelsForCorrectPosition == 0
                    ? info.IconsPositions[0]
                    : CalculatePosition(engine.ReelConfig.ReelCount, info.IconsPositions[0], gameFieldIndex);
                var singleWild = GetSingleWildNode(scene, info);
                var positions = GetPositions(info, engine.ReelConfig.ReelCount, gameFieldIndex);

                builder.Add(new QuickSeriesAction(
                    new ChangePositionOnReelAction(
                        positionOnReelsDto.GetPositionOnReelsEngineDto(gameFieldIndex),
                        engine.ReelConfig, position, () => singleWild, false),
                    new ChangeStateAction("anim", () => singleWild.StateMachine, false),
                    new RunCommandAction(
                        new ReplaceSymbolIconEntitiesByPositionsCommand(
                            engine, info.ResultWildIconId, positions), true)
                ));
            }

            builder.Add(new FuncIntervalAction(
                () => Log.Warn(LogCategory.Machine, "PrepareWildIconsAction COMPLETED")
            ));
            return builder.Build();
        }

        /// <summary>
        /// Node names use height, trigger reel and, in unique-per-field mode, the game field. For
        /// example, height 3 on reel 2 of field 1 gives "reel_3_2_1", or "reel_3_2" otherwise.
        /// </summary>
        protected static ControlNode GetSingleWildNode(AbstractNode scene, JoiningExpandingWildFeatureInfo info) {
            return isUniqueIconForGameField
                ? scene.BfSearch<ControlNode>($"reel_{info.Height}_{info.TriggerReelIconInfo.ReelIndex}_{info.IndexGameField}")
                : scene.BfSearch<ControlNode>($"reel_{info.Height}_{info.TriggerReelIconInfo.ReelIndex}");
        }

        /// <summary>
        /// Plays "sound_expand_{height}" once for each distinct height, in parallel, and ends with
        /// a completion log.
        /// </summary>
        private static AbstractIntervalAction GetSoundAction(AbstractNode scene, int[] uniqueWildIconHeights) {
            var builder = ParallelActionBuilder.CreateActionBuilder();
            for (var i = 0; i < uniqueWildIconHeights.Length; i++) {
                var index = i;
                var sound = scene.BfSearch<ControlNode>($"sound_expand_{uniqueWildIconHeights[index]}");
                builder.Add(new PlaySoundViaStatesAction(
                    "play", "default", () => sound, false, true, "0")
                );
            }

            builder.Add(new FuncIntervalAction(
                () => Log.Warn(LogCategory.Machine, "SoundAction COMPLETED")
            ));
            return builder.Build();
        }

        /// <summary>
        /// Switches "expandingWild_render_{height}" once for each distinct height, in parallel, and
        /// ends with a completion log.
        /// </summary>
        private static AbstractIntervalAction GetRtAction(AbstractNode scene, int[] uniqueWildIconHeights) {
            var builder = ParallelActionBuilder.CreateActionBuilder();
            for (var i = 0; i < uniqueWildIconHeights.Length; i++) {
                var index = i;
                var sprite = scene.BfSearch<ControlNode>($"expandingWild_render_{uniqueWildIconHeights[index]}");
                builder.Add(new WaitAndChangeStateAction("show", "default", sprite, true));
            }

            builder.Add(new FuncIntervalAction(
                () => Log.Warn(LogCategory.Machine, "RtAction COMPLETED")
            ));
            return builder.Build();
        }

        /// <summary>
        /// Like GetRtAction but per game field. For example, infos (field 0, height 3), (field 0,
        /// height 3) and (field 1, height 2) switch "expandingWild_render_3_0" and
        /// "expandingWild_render_2_1".
        /// </summary>
        private static AbstractIntervalAction GetRtByGameFieldAction(
            AbstractNode scene, JoiningExpandingWildFeatureModelDto dto
        ) {
            var builder = ParallelActionBuilder.CreateActionBuilder();
            var uniqueFields = dto.SlotsExpandingWildInfos.Select(i => i.IndexGameField).Distinct().ToArray();
            for (var i = 0; i < uniqueFields.Length; i++) {
                var gameFieldIndex = uniqueFields[i];
                var uniqueRtsInGameField = dto.SlotsExpandingWildInfos.Where(info => info.IndexGameField == gameFieldIndex)
                    .Select(info => info.Height).Distinct().ToArray();
                for (var j = 0; j < uniqueRtsInGameField.Length; j++) {
                    var index = j;
                    var sprite =
                        scene.BfSearch<ControlNode>($"expandingWild_render_{uniqueRtsInGameField[index]}_{gameFieldIndex}");
                    builder.Add(new WaitAndChangeStateAction("show", "default", sprite, true));
                }
            }

            return builder.Build();
        }

        /// <summary>
        /// Returns the info's own array when no remap is configured; otherwise it returns a new
        /// remapped array.
        /// </summary>
        private int[] GetPositions(JoiningExpandingWildFeatureInfo info, int reelsCount, int gameFieldIndex) {
            if (_countReelsForCorrectPosition == 0)
                return info.IconsPositions;

            return info.IconsPositions
                .Select(p => CalculatePosition(reelsCount, p, gameFieldIndex))
                .ToArray();
        }

        /// <summary>
        /// Integer arithmetic. For example, position 28, field start 15,
        /// _countReelsForCorrectPosition 6 and reelsCount 5 give actual 13, then 13 / 6 = 2, so 13
        /// - 2 * 5 = 3.
        /// </summary>
        private int CalculatePosition(int reelsCount, int position, int gameFieldIndex) {
            var actualPosition = position - _gameFieldsStartPositions[gameFieldIndex];
            return actualPosition - (actualPosition / _countReelsForCorrectPosition) * reelsCount;
        }
    }
}
