/*
 * Turns a free-spins competition model into animation actions for several game fields at once.
 * OnInitialize must run before any set is built: it caches each configured field's UI node,
 * feature holder and mark node, plus the shared alternate-mode marks and voice nodes, and the set
 * functions index those caches. FillAnimationSets exposes six named builders. Four of them cast
 * the current view dto to FsCompetitionDto, look up each field's status by id, and emit parallel
 * or series actions that set states, texts, sounds and the scatter tally popup. The tally popup
 * comes from a resource reference that the end set disposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Controllers.Infra.Events;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using BRITEVEX.SlotEventDispatcher;
using SM.TextValueFormatter.Contracts;
using static Evtero.Ext.TypeExtensions;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FsCompetition
{
    public class FsCompetitionActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// Field ids in the order every set iterates them; the model's status list needs an entry
        /// for each of them.
        /// </summary>
        private readonly int[] _freeSpinsGameFieldIds;
        /// <summary>
        /// Per-field caches keyed by the ids above and filled in OnInitialize; the sets read them
        /// with the indexer, so an id missing here throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, ControlNode> _gameFieldsUI;
        private Dictionary<int, ControlNode> _gameFieldMarks;
        private Dictionary<int, ContainerNode> _featureHolders;
        private ISlotEventDispatcher _slotEventDispatcher;
        private ControlNode _freeSpinWinVoice;
        /// <summary>
        /// Alternate-mode marks shared by all fields; the hide set resets them only when they were
        /// found.
        /// </summary>
        private ControlNode _alternateObligatoryMark;
        private ControlNode _alternateMark;
        private ControlNode _freeSpinWinAlternateVoice;

        public FsCompetitionActionSource(int[] freeSpinsGameFieldIds)
        {
            _freeSpinsGameFieldIds = freeSpinsGameFieldIds;
        }
        /// <summary>
        /// Maps the set names the base class asks for to builder functions; each function gets the
        /// view info and action context at build time and returns one interval action.
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                    {"Anim Set", PlayIconsAndIncreaseProgress},
                    {"Hide Set", HideGameFieldsUIFunc},
                    {"UpdateUiColorSetId", UpdateUiColorFunc},
                    {"UpdateWinAmountSetId", IncreaseWinAmountFunc},
                    {"Start Set", ForceSetProgressAndWinsFunc},
                    {"End Set", EndFunc}
            };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            _slotEventDispatcher = featureInitializeContext.EventDispatcher;

            _featureHolders = new Dictionary<int, ContainerNode>();
            _gameFieldsUI = new Dictionary<int, ControlNode>();
            _gameFieldMarks = new Dictionary<int, ControlNode>();

            var rootScene = featureInitializeContext.RootScene;

            // The dictionaries are filled with Add, so a duplicate id in the constructor array
            // throws ArgumentException here.
            foreach (var gameFieldId in _freeSpinsGameFieldIds)
            {
                var gameFieldUI = rootScene.BfSearch<ControlNode>($"slot_ui_{gameFieldId}");

                _gameFieldsUI.Add(gameFieldId, gameFieldUI);

                _featureHolders.Add(gameFieldId, rootScene.FindById<ContainerNode>($"holder_feature_{gameFieldId}"));

                var kingdomIdStr = $"kingdom_{gameFieldId}";

                _gameFieldMarks.Add(gameFieldId, rootScene.FindById<ControlNode>(kingdomIdStr));
            }

            _alternateObligatoryMark = rootScene.FindById<ControlNode>("monster_icons");
            _alternateMark = rootScene.FindById<ControlNode>("monsters");
            // Voice nodes are found with the same search as the field UI; UpdateSounds plays
            // states on them.
            _freeSpinWinVoice = featureInitializeContext.RootScene.BfSearch<ControlNode>("emotion_fs");
            _freeSpinWinAlternateVoice = featureInitializeContext.RootScene.BfSearch<ControlNode>("emotion_fsMonstruos");
        }

        /// <summary>
        /// Recolours every field in parallel: active fields go to the gold state and the rest to
        /// red, alongside any transition sounds from UpdateSounds.
        /// </summary>
        private AbstractIntervalAction UpdateUiColorFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var modelDto = (FsCompetitionDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            actionBuilder.AppendBuilder(UpdateSounds(modelDto));

            foreach (var gameFieldId in _freeSpinsGameFieldIds)
            {
                var gameFieldStatus = GetGameFieldStatus(modelDto.GameFieldsStatuses, gameFieldId);

                var gameFieldUI = _gameFieldsUI[gameFieldId];

                string stateId =  gameFieldStatus.Active ? "gold" : "red";

                // The state machine is passed as a lambda, so it is read when the action asks for
                // it rather than now.
                actionBuilder.Add(new ChangeStateAction(stateId, () => gameFieldUI.StateMachine));
            }

            return actionBuilder.Build();
        }

        /// <summary>
        /// Emits sounds and events only when the all-fields-active condition changes, comparing the
        /// current statuses with the AllGameFieldsWasActive flag. Becoming all active dispatches
        /// the up event and, unless this is the last free-spins round, plays a voice; leaving that
        /// condition dispatches the down event. An empty status list counts as all active, because
        /// All returns true on empty input.
        /// </summary>
        private IActionBuilder UpdateSounds(FsCompetitionDto modelDto)
        {
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();
            if (modelDto.GameFieldsStatuses.All(gameFieldStatus => gameFieldStatus.Active))
            {
                if (!modelDto.AllGameFieldsWasActive)
                {
                    actionBuilder.Add(new DispatchEventAction(_slotEventDispatcher, new SimpleEventWithId("FreeSpinsUpSpundEvent"), true));

                    if (!modelDto.FreeSpinsLastRound)
                    {
                        if (!modelDto.IsAlternateMode)
                        {
                            actionBuilder.Add(new PlaySoundViaStatesAction(
                                "play",
                                "default",
                                () => _freeSpinWinVoice,
                                true,
                                false,
                                "0"
                            ));

                        }
                        else
                        {
                            // Next(0, 2) excludes its upper bound, so this picks state play0 or
                            // play1.
                            var randomValue = new Random().Next(0, 2);

                            actionBuilder.Add(new PlaySoundViaStatesAction(
                                $"play{randomValue}",
                                "default",
                                () => _freeSpinWinAlternateVoice,
                                true,
                                false,
                                "0"
                            ));
                        }
                    }
                }
            }
            else
            {
                if (modelDto.AllGameFieldsWasActive)
                {
                    actionBuilder.Add(new DispatchEventAction(
                        _slotEventDispatcher,
                        new SimpleEventWithId("FreeSpinsDownSpundEvent"),
                        true
                    ));
                }
            }

            return actionBuilder;
        }

        /// <summary>
        /// Brings both win texts of each field to Prize. The text that matches the field's activity
        /// counts up from OldPrize, and the other is set straight to the final value so both agree
        /// afterwards. For example, an active field with OldPrize 500 and Prize 800 counts
        /// txt_win_gold from 500 to 800 and sets txt_win to 800 at once.
        /// </summary>
        private AbstractIntervalAction IncreaseWinAmountFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var modelDto = (FsCompetitionDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (var gameFieldId in _freeSpinsGameFieldIds)
            {
                var gameFieldStatus = GetGameFieldStatus(modelDto.GameFieldsStatuses, gameFieldId);

                var gameFieldUI = _gameFieldsUI[gameFieldId];

                var winText = gameFieldUI.FindById<BitmapTextNode>("txt_win");
                var winTextGold = gameFieldUI.FindById<BitmapTextNode>("txt_win_gold");

                if (gameFieldStatus.Active)
                {
                    actionBuilder.Add(new ChangeTextAction(gameFieldStatus.Prize.ToCommaSeparatedString(), () => winText));
                    actionBuilder.Add(new AnimateTextProgressAction(winTextGold, gameFieldStatus.OldPrize, gameFieldStatus.Prize,1000));
                }
                else
                {
                    actionBuilder.Add(new ChangeTextAction(gameFieldStatus.Prize.ToCommaSeparatedString(), () => winTextGold));
                    actionBuilder.Add(new AnimateTextProgressAction(winText, gameFieldStatus.OldPrize, gameFieldStatus.Prize,1000));
                }
            }

            return actionBuilder.Build();
        }

        /// <summary>
        /// Plays one tally per competition step. The outer builder is a series, so the tallies run
        /// one after another: fields in constructor order, then steps in icon order. Each step runs
        /// two things in parallel: a short delay followed by writing the step's points, and the
        /// popup animation on the icon. A field with two steps followed by one with one step gives
        /// three consecutive blocks, with the first field's points text reading old+1 and then
        /// old+2.
        /// </summary>
        private AbstractIntervalAction PlayIconsAndIncreaseProgress(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var modelDto = (FsCompetitionDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            var actionBuilder = SeriesActionBuilder.CreateActionBuilder();

            foreach (var gameFieldId in _freeSpinsGameFieldIds)
            {
                var gameFieldStatus = GetGameFieldStatus(modelDto.GameFieldsStatuses, gameFieldId);

                var gameFieldUI = _gameFieldsUI[gameFieldId];

                var pointsText = gameFieldUI.BfSearch<BitmapTextNode>("txt_points");

                foreach (var competitionStep in gameFieldStatus.Steps)
                {
                    actionBuilder.Add(new ParallelInterval(new AbstractIntervalAction[]
                        {new SeriesAction(new AbstractIntervalAction[]
                        {new DelayAction(250),
                        new ChangeTextAction(competitionStep.Points.ToString(), () => pointsText)
                                    }),


                     ScatterIconTallyAnimation(featureBuilderViewInfo, actionFeatureContext.PositionOnReelsDto, competitionStep)
                        }
                    ));

                }
            }

            return actionBuilder.Build();
        }

        /// <summary>
        /// Uses the popup control from the resource at this path. It puts the control into the
        /// feature holder of the icon's game field, moves it onto the icon's reel and line, waits
        /// for the anim state, and leaves it in the default state.
        /// </summary>
        private AbstractIntervalAction ScatterIconTallyAnimation(IFeatureBuilderViewInfo featureBuilderViewInfo, PositionOnReelsDto positionOnReelsDto, CompetitionStep step)
        {
            ResourceReference scatterTallyResourceReference = featureBuilderViewInfo.GetResourceReferenceByPath("slot/popups/scatterTally/scene.object");
            var iconsAnimation = scatterTallyResourceReference.ControlInstance;
            var iconLocation = step.IconLocation;

            // The holder is indexed by the icon's game field index, so that index must be one of
            // the configured field ids.
            var animationSetOnCompleteAction = new SeriesAction(new AbstractIntervalAction[]
            {
                new AddChildToHolderAction(_featureHolders[iconLocation.GameFieldIndex], iconsAnimation, true),
                ChangeScatterTallyPosition(iconLocation, positionOnReelsDto, iconsAnimation),
                new WaitStateAction("anim", new StateMachineSource(() => iconsAnimation.StateMachine)),
                new ChangeStateAction("default", () => iconsAnimation.StateMachine),
            });

            return animationSetOnCompleteAction;
        }

        /// <summary>
        /// Gets the reel geometry for the icon's game field and targets the icon's reel and line
        /// index on it.
        /// </summary>
        private static AbstractIntervalAction ChangeScatterTallyPosition(IIconLocation iconLocation, PositionOnReelsDto positionOnReelsDto, AbstractNode iconObject)
        {
            return new ChangePositionOnReelAction(
                positionOnReelsDto.GetPositionOnReelsEngineDto(iconLocation.GameFieldIndex),
                iconLocation.ReelIndex, iconLocation.LineIndex,() => iconObject,true);
        }

        /// <summary>
        /// Resets every field's UI and mark to default in parallel, plus the alternate marks when
        /// they exist.
        /// </summary>
        private AbstractIntervalAction HideGameFieldsUIFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (var gameFieldId in _freeSpinsGameFieldIds)
            {
                var gameFieldUI = _gameFieldsUI[gameFieldId];
                var gameFieldMark = _gameFieldMarks[gameFieldId];

                actionBuilder.Add(new ChangeStateAction("default", () => gameFieldUI.StateMachine, true));
                actionBuilder.Add(new ChangeStateAction("default", () => gameFieldMark.StateMachine, true));
            }

            if (_alternateObligatoryMark != null)
            {
                actionBuilder.Add(new ChangeStateAction("default", () => _alternateObligatoryMark.StateMachine, true));
            }

            if (_alternateMark != null)
            {
                actionBuilder.Add(new ChangeStateAction("default", () => _alternateMark.StateMachine, true));
            }
            return actionBuilder.Build();
        }

        /// <summary>
        /// Sets everything straight to the model's final values with no counting: points, both win
        /// texts, the chosen field's mark state and the multiplier texts. A chosen field gets a
        /// mark state named after its id. In alternate mode it goes on the shared monster mark,
        /// otherwise on the field's own kingdom mark; for example, chosen field 2 in normal mode
        /// sets kingdomState_2.
        /// </summary>
        private AbstractIntervalAction ForceSetProgressAndWinsFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var modelDto = (FsCompetitionDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (var gameFieldId in _freeSpinsGameFieldIds)
            {
                var gameFieldStatus = GetGameFieldStatus(modelDto.GameFieldsStatuses, gameFieldId);

                var gameFieldUI = _gameFieldsUI[gameFieldId];
                var gameFieldMark = _gameFieldMarks[gameFieldId];

                var pointsText = gameFieldUI.BfSearch<BitmapTextNode>("txt_points");
                var winText = gameFieldUI.FindById<BitmapTextNode>("txt_win");
                var winTextGold = gameFieldUI.FindById<BitmapTextNode>("txt_win_gold");

                actionBuilder.Add(new ChangeTextAction(gameFieldStatus.Points.ToString(), () => pointsText));
                actionBuilder.Add(new ChangeTextAction(gameFieldStatus.Prize.ToCommaSeparatedString(), () => winText));
                actionBuilder.Add(new ChangeTextAction(gameFieldStatus.Prize.ToCommaSeparatedString(), () => winTextGold));

                if (gameFieldStatus.Chosen)
                {
                    if (modelDto.IsAlternateMode)
                    {
                        var stateId = $"monsterState_{gameFieldId}";
                        actionBuilder.Add(new ChangeStateAction(stateId, () => _alternateMark.StateMachine));
                    }
                    else
                    {
                        var stateId = $"kingdomState_{gameFieldId}";
                        actionBuilder.Add(new ChangeStateAction(stateId, () => gameFieldMark.StateMachine));
                    }
                }

                // In alternate mode every node with this id shows the multiplier with an x prefix,
                // so multiplier 3 shows x3; otherwise the text is cleared.
                foreach (var txtMultiplier in gameFieldUI.FindAllById<BitmapTextNode>($"txt_multiplier{gameFieldId}")) 
                {
                    actionBuilder.Add(new ChangeTextAction(modelDto.IsAlternateMode ? $"x{gameFieldStatus.Multiplier}" : string.Empty, () => txtMultiplier));
                }
            }

            // The start set uses _alternateMark and _alternateObligatoryMark in alternate mode
            // without the checks the hide set makes, so both nodes need to be in the scene for
            // that mode.
            if (modelDto.IsAlternateMode)
            {
                actionBuilder.Add(new ChangeStateAction("show", () => _alternateObligatoryMark.StateMachine));
            }


            return actionBuilder.Build();
        }

        /// <summary>
        /// Returns the first status with a matching id, or null when none matches; callers read the
        /// result without a check, so the model must carry one status per configured id.
        /// </summary>
        private FsCompetitionGameFieldStatus GetGameFieldStatus(IReadOnlyList<FsCompetitionGameFieldStatus> gameFieldsStatuses, int gameFieldId)
        {
            return gameFieldsStatuses.FirstOrDefault(c => c.GameFieldId == gameFieldId);
        }

        /// <summary>
        /// Releases the scatter tally resource at the same path the anim set takes its popup from.
        /// </summary>
        private AbstractIntervalAction EndFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            return new DisposeResourceAction(featureBuilderViewInfo.GetResourceReferenceByPath("slot/popups/scatterTally/scene.object"));
        }
    }
}
