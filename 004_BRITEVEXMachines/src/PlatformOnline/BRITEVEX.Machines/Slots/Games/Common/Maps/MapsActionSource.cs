/*
 * Builds timed animation sequences that open a progress map, optionally animate the point just
 * reached, and close the map again; the base class picks a builder by animation-set name.
 * OnInitialize caches the map holders, the info button, the event dispatcher and the topmost layer
 * from the scene. Each build first caches the current map nodes and win amount
 * (InitBildEntireAnimation), then chains the open animation, a wait or progress step, and the
 * close animation, which ends by dispatching "unload". Several virtual hooks return empty actions
 * by default so subclasses can add sounds, render targets or extra steps.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using Core.Common.Typing;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using ReelsEngine.BaseGame;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Utils;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ManualBalance;
using BRITEVEX.SlotEventDispatcher;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Common.Maps
{
    internal class MapsActionSource : FeatureActionSourceBase
    {
        #region Constants

        /// <summary>
        /// AnimPoint checks the point's states show_0 and show_1 in that order and plays only the
        /// first one that exists.
        /// </summary>
        private const int PointTypesNumber = 2;

        #endregion

        #region Fields

        /// <summary>
        /// Supplies the dialog state names, indexed by map index, and the delays used around the
        /// dialog and before auto close.
        /// </summary>
        private readonly MapsContext _context;

        /// <summary>
        /// Both holders are found once in OnInitialize; the map nodes themselves are read from
        /// their first children on every build.
        /// </summary>
        private ContainerNode _foregroundHolder;
        private ContainerNode _backgroundHolder;
        /// <summary>
        /// Optional: when the foreground has no tips node this stays null and every tips step is
        /// skipped or replaced by an empty action.
        /// </summary>
        private ControlNode _mapTips;
        private ControlNode _mapBackground;

        /// <summary>
        /// Assigned by InitBildEntireAnimation; every open, close and point lookup resolves through
        /// it, so that method must run before the other builders.
        /// </summary>
        protected ControlNode MapForeground;

        private ISlotEventDispatcher _eventDispatcher;

        private ButtonNode _infoButton;

        /// <summary>
        /// Cached from dto.MapWinAmount; shown with comma separators and cast to long for the "wait
        /// back btn" event, which drops any fraction.
        /// </summary>
        private double _winAmount;

        private ContainerNode _featureTopMostLayer;

        #endregion

        #region ctor

        public MapsActionSource(MapsContext context)
        {
            _context = context;
        }

        #endregion

        #region Overrides of FeatureActionSourceBase

        /// <summary>
        /// "Anim Set" plays the progress animation, "Show Set" opens the map and waits for the info
        /// button, and "Show with auto close" closes right after opening.
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                { "Anim Set", AnimFunc },
                { "Show Set", ShowFunc },
                { "Disable button", DisableButtonFunc },
                { "Enable button", EnableButtonFunc },
                { "Show with auto close", ShowWithAutoCloseFunc }
            };
        }

        /// <summary>
        /// Scene nodes are looked up by name here; the builders dereference these fields, so
        /// initialization must happen before any animation set is built.
        /// </summary>
        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            var root = featureInitializeContext.RootScene;

            _foregroundHolder = root.BfSearch<ContainerNode>("maps_holder_content");
            _backgroundHolder = root.BfSearch<ContainerNode>("maps_holder_bg");

            _infoButton = root.BfSearch<ButtonNode>("btn_map");

            _eventDispatcher = featureInitializeContext.EventDispatcher;

            _featureTopMostLayer = featureInitializeContext.FeatureTopMostLayer;
        }

        #endregion

        #region Protected

        /// <summary>
        /// With showProgress the map opens in its state before the advance (previous map index and
        /// stage), otherwise in the new state. Example: PointsAmount 6, PreviousStage 2 gives
        /// TurnOnPoints(5, 2, ...), so points 0 and 1 become "static" and points 2 to 4 "default".
        /// </summary>
        protected AbstractIntervalAction GetOpenMapAnimation(bool showProgress, MapsDto dto)
        {
            var oldStageId = showProgress ? dto.PreviousMapIndex : dto.NewMapIndex;

            var setAction = SeriesActionBuilder.CreateActionBuilder();

            setAction.Add(TurnOnPoints(dto.PointsAmount - 1, showProgress ? dto.PreviousStage : dto.NewStage, MapForeground, dto));

            // The final prize node is optional per map index; when it is absent no "round" step is
            // added.
            var finalPrizeObject = MapForeground.BfSearch<ControlNode>($"final_prize_{oldStageId}");
            if (finalPrizeObject != null)
            {//turn finalPrize object
                setAction.Add(new ChangeStateAction("round", () => finalPrizeObject.StateMachine));
            }

            //show tips with background
            if (_mapTips != null)
            {
                // The dialog state is chosen by map index and set before the tips are shown, so
                // they appear with the right text.
                setAction.Add(new ChangeStateAction(_context.DialogStates[oldStageId], () => _mapTips.BfSearch<ControlNode>("bonus_dialog").StateMachine));
                setAction.Add(new ChangeStateAction("show", () => _mapTips.StateMachine));
            }

            setAction.Add(new ChangeStateAction("show", () => _mapBackground.StateMachine));

            // The open step finishes only when the foreground state machine reaches "show", while
            // the open sound runs alongside.
            setAction.Add(
                new ParallelInterval(
                        PlayOpenMapSound(),
                        new WaitStateAction("show", new StateMachineSource(() => MapForeground.StateMachine))
                    ));

            return setAction.Build();
        }

        protected virtual void SetObjectDrawOrder(ControlNode txb)
        {
        }

        /// <summary>
        /// When progress is requested but dto.AutoShowMap is false, a zero-length action is
        /// returned and nothing is shown. Otherwise nodes are cached first, then the open animation
        /// runs, then the wait or progress step and the close animation.
        /// </summary>
        protected AbstractIntervalAction BuildEntireAnimation(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext, bool showProgress, bool autoClose, bool addCloseAction = true)
        {
            var dto = (MapsDto) featureBuilderViewInfo.CurrentFeatureViewDto;

            if (!dto.AutoShowMap && showProgress)
            {
                return new EmptyIntervalAction(0);
            }
            InitBildEntireAnimation(dto);

            var action = SeriesActionBuilder.CreateActionBuilder();

            action.Add(GetOpenMapAnimation(showProgress, dto));

            action.Add(GetInitCloseMapAnimation(featureBuilderViewInfo, actionFeatureContext, showProgress, autoClose, dto));

            return action.Build();
        }

        /// <summary>
        /// True only when the foreground holder was found and is initialized.
        /// </summary>
        protected bool IsAlive()
        {
            return _foregroundHolder != null && _foregroundHolder.IsInitialized;
        }

        protected virtual void InitBildEntireAnimation(MapsDto dto)
        {
            // The map content is the first child of each holder; the tips come from the node named
            // "holder" and may be null.
            MapForeground = _foregroundHolder.GetFirstChild<ControlNode>();
            _mapTips = MapForeground.BfSearch("holder").FindByControl();
            _mapBackground = _backgroundHolder.GetFirstChild<ControlNode>();

            _winAmount = dto.MapWinAmount;
        }

        /// <summary>
        /// Detaches the map from both holders and re-parents background, then foreground, onto the
        /// topmost layer. After this the holders no longer contain the map nodes.
        /// </summary>
        protected void PutMapOnTop()
        {
            _foregroundHolder.RemoveAllChildren();
            _backgroundHolder.RemoveAllChildren();

            _featureTopMostLayer.AddChild(_mapBackground);
            _featureTopMostLayer.AddChild(MapForeground);
        }

        /// <summary>
        /// Three cases: with progress the point animation and its wait run inside GetMapAnimation;
        /// without progress and without auto close the info button is enabled and the sequence
        /// waits; with auto close it goes straight to closing. Only the progress path dispatches
        /// ShowPopupInCustomOrderEvent, after the map has closed.
        /// </summary>
        protected AbstractIntervalAction GetInitCloseMapAnimation(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext, bool showProgress, bool autoClose, MapsDto dto)
        {
            var waitCloseMapAction = new WaitAction();

            var action = SeriesActionBuilder.CreateActionBuilder();

            if (showProgress)
            {
                action.Add(GetMapAnimation(dto, waitCloseMapAction));
            }
            else if (!autoClose)
            {
                action.Add(ActivationWaitAction(featureBuilderViewInfo, actionFeatureContext, waitCloseMapAction));
            }

            action.Add(GetCloseMapAnimation(dto));

            if (showProgress)
            {
                action.Add(new DispatchEventAction(_eventDispatcher, new ShowPopupInCustomOrderEvent(), true));
            }

            return action.Build();
        }

        /// <summary>
        /// The same WaitAction is sent in the "wait info btn" event and then placed in the
        /// sequence, so the sequence holds there until whoever gets the event releases it.
        /// </summary>
        protected virtual AbstractIntervalAction ActivationWaitAction(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext, WaitAction waitCloseMapAction)
        {
            return SeriesActionBuilder.CreateActionBuilder()
                .Add(EnableButtonFunc(featureBuilderViewInfo, actionFeatureContext))
                .Add(DispatchWaitAction(waitCloseMapAction, "wait info btn"))
                .Add(waitCloseMapAction)
                .Build();
        }

        protected DispatchEventAction DispatchWaitAction(WaitAction waitCloseMapAction, string eventId)
        {
            return new DispatchEventAction(_eventDispatcher, new SimpleEventWithId(eventId, waitCloseMapAction), true);
        }

        /// <summary>
        /// Points below "to" are set to "static", points from "to" up to pointsAmount - 1 to
        /// "default". Each point node is looked up when its action runs, not when it is built. The
        /// loop index is copied because a lambda capturing the for variable would see its final
        /// value.
        /// </summary>
        protected virtual AbstractIntervalAction TurnOnPoints(int pointsAmount, int to, ControlNode mapForeground, MapsDto dto)
        {
            var action = SeriesActionBuilder.CreateActionBuilder();
            for (int i = 0; i < to; i++)
            {
                var index = i;
                // A copy of the loop index is captured so each lambda looks up its own point.
                action.Add(new ChangeStateAction("static", () => mapForeground.BfSearch<ControlNode>($"point_{index}").StateMachine));
            }
            for (int i = to; i < pointsAmount; i++)
            {
                var index = i;
                action.Add(new ChangeStateAction("default", () => mapForeground.BfSearch<ControlNode>($"point_{index}").StateMachine));
            }
            return action.Build();
        }

        /// <summary>
        /// Hook for how a point plays its show state; by default it just switches the point's state
        /// machine.
        /// </summary>
        protected virtual AbstractIntervalAction GetAnimPointAction(int index, ControlNode point, string state)
        {
            return new ChangeStateAction(state, () => point.StateMachine);
        }

        /// <summary>
        /// Hook for a per-point sound; empty by default.
        /// </summary>
        protected virtual AbstractIntervalAction AddPointSoundAction(int sceneObjectIndex)
        {
            return new EmptyIntervalAction();
        }

        #endregion

        #region Private

        private AbstractIntervalAction ShowWithAutoCloseFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            return BuildEntireAnimation(featureBuilderViewInfo, actionFeatureContext, false, true);
        }

        /// <summary>
        /// The button is flagged disabled before its visual state changes to "dis";
        /// EnableButtonFunc mirrors this with "up".
        /// </summary>
        private AbstractIntervalAction DisableButtonFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            return new SeriesAction(
                new FuncIntervalAction(() => _infoButton.Disabled = true, true),
                new ChangeStateAction("dis", () => _infoButton.StateMachine));
        }

        protected AbstractIntervalAction EnableButtonFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            return new SeriesAction(
                new FuncIntervalAction(() => _infoButton.Disabled = false, true),
                new ChangeStateAction("up", () => _infoButton.StateMachine));
        }

        private AbstractIntervalAction ShowFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            return BuildEntireAnimation(featureBuilderViewInfo, actionFeatureContext, false, false);
        }

        private AbstractIntervalAction AnimFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            return BuildEntireAnimation(featureBuilderViewInfo, actionFeatureContext, true, false);
        }

        /// <summary>
        /// The close sound runs in parallel with the hide series: the background and tips start
        /// hiding, the series waits for the foreground to reach "hide", then "unload" is
        /// dispatched.
        /// </summary>
        protected AbstractIntervalAction GetCloseMapAnimation(MapsDto dto)
        {
            return new ParallelInterval(
                PlayCloseMapSound(),
                new SeriesAction(
                    new ChangeStateAction("hide", () => _mapBackground.StateMachine),
                    HideMapTipsAnimation(),
                    new WaitStateAction("hide", new StateMachineSource(() => MapForeground.StateMachine)),
                    new DispatchEventAction(_eventDispatcher, new SimpleEventWithId("unload"))
                )
            );
        }

        private AbstractIntervalAction HideMapTipsAnimation()
        {
            if (_mapTips != null)
            {
                return new ChangeStateAction("hide", () => _mapTips.StateMachine);
            }

            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// Runs the before-hook, plays "sound_final_prize" only when dto.FinalPoint is set, then
        /// runs the after-hook; GetMapAnimation may end it early.
        /// </summary>
        private AbstractIntervalAction BuildSkipableAnimation(MapsDto dto)
        {
            var action = SeriesActionBuilder.CreateActionBuilder();
            action.Add(GetActionsBeforePlaySoundFinalPrize(dto, _context));
            action.AddIf(dto.FinalPoint, new ChangeStateAction("play",
                    () => MapForeground.BfSearch<ControlNode>("sound_final_prize").StateMachine));
            action.Add(GetActionsAfterPlaySoundFinalPrize(dto));

            return action.Build();
        }

        protected virtual AbstractIntervalAction GetActionsBeforePlaySoundFinalPrize(MapsDto dto, MapsContext context)
        {
            return new EmptyIntervalAction();
        }

        protected virtual AbstractIntervalAction GetActionsAfterPlaySoundFinalPrize(MapsDto dto)
        {
            return new EmptyIntervalAction();
        }

        /// <summary>
        /// Without a final point: writes the win amount into the reached point, sends the "wait
        /// back btn" event with the wait action and amount, updates the tips texts, animates the
        /// point, shows the final dialog between two delays, and clears the text. The skippable
        /// part then runs alongside the wait, and releasing the wait ends it via End().
        /// ManualWinAmountEvent carries dto.WinAmount, not the cached map win. With a final point
        /// nothing waits for input; the skippable part plays fully and the map closes after
        /// DelayBeforeAutoClose.
        /// </summary>
        protected virtual AbstractIntervalAction GetMapAnimation(MapsDto dto, WaitAction waitCloseMapAction)
        {
            var actionBuilder = SeriesActionBuilder.CreateActionBuilder();
            var skippableAction = BuildSkipableAnimation(dto);

            if (!dto.FinalPoint)
            {
                // The parent point is resolved now, at build time; its text node is found only
                // when the text action runs.
                var winAmountTxbParent = MapForeground.BfSearch<ControlNode>($"point_{dto.PreviousStage}");

                SetObjectDrawOrder(winAmountTxbParent);

                actionBuilder.Add(new ChangeTextAction(_winAmount.ToCommaSeparatedString(), () => winAmountTxbParent.BfSearch("txt_totalWin")));

                actionBuilder.Add(
                    new DispatchEventAction(_eventDispatcher,
                        new SimpleEventWithId("wait back btn",
                            new WaitEventDataWithAmount(waitCloseMapAction, (long) _winAmount))));

                if (_mapTips != null)
                {
                    // Every text node with this id in the tips gets the same amount; the foreach
                    // variable is fresh per iteration, so each lambda keeps its own node.
                    foreach (var text in _mapTips.FindAllById<AbstractNode>("txt_totalWin"))
                    {
                        actionBuilder.Add(new ChangeTextAction(_winAmount.ToCommaSeparatedString(), () => text));
                    }
                }

                actionBuilder.Add(AddPointSoundAction(dto.PreviousStage));
                actionBuilder.Add(AnimPoint(dto.PreviousStage, MapForeground, dto.PreviousStage));

                actionBuilder.Add(new DelayAction(_context.DelayBeforeDialog));
                actionBuilder.AddIf(_mapTips != null, new ChangeStateAction("dialog_final", () => _mapTips.BfSearch<ControlNode>("bonus_dialog").StateMachine));
                actionBuilder.Add(new DelayAction(_context.DelayAfterDialog));

                // The amount is cleared from the point after the dialog, so the point shows no
                // stale value the next time the map opens.
                actionBuilder.Add(
                    new ChangeTextAction(string.Empty,
                        () => MapForeground.BfSearch($"point_{dto.PreviousStage}").BfSearch("txt_totalWin")));

                actionBuilder.Add(
                new ParallelInterval(
                    new SeriesAction(
                        waitCloseMapAction,
                        new FuncIntervalAction(() => skippableAction.End())),
                skippableAction));

                actionBuilder.Add(
                    new DispatchEventAction(_eventDispatcher,
                        new ManualWinAmountEvent(dto.WinAmount)));
            }
            else
            {
                actionBuilder.Add(AddPointSoundAction(dto.PreviousStage));
                actionBuilder.Add(skippableAction);
                actionBuilder.Add(new DelayAction(_context.DelayBeforeAutoClose));
            }

            return actionBuilder.Build();
        }

        /// <summary>
        /// In AnimPoint the first of show_0/show_1 found on the point is played along with the
        /// matching render target state. Example: a point with only show_1 skips i = 0, then plays
        /// show_1 on the point and on render_1. If neither exists only the render-target hook is
        /// added.
        /// </summary>
        protected AbstractIntervalAction AnimPoint(int index, ControlNode mapForeground, int sceneObjectIndex)
        {
            var action = SeriesActionBuilder.CreateActionBuilder();

            var point = mapForeground.BfSearch<ControlNode>($"point_{index}");

            for (var i = 0; i < PointTypesNumber; i++)
            {
                if (point.StateMachine.Children.Any(state => state.Id == $"show_{i}"))
                {
                    var animState = $"show_{i}";
                    var renderTargetIndex = i;
                    action.Add(GetAnimPointAction(sceneObjectIndex, point, animState));
                    action.Add(ShowRenderTargetAction(mapForeground, i, renderTargetIndex));
                    break;
                }
            }

            action.Add(GetPointRenderTargetAction(sceneObjectIndex));

            return action.Build();
        }

        /// <summary>
        /// The render target is optional; without it an empty action keeps the sequence valid.
        /// </summary>
        private static AbstractIntervalAction ShowRenderTargetAction(ControlNode mapForeground, int i, int renderTargetIndex)
        {
            var renderTarget = mapForeground.BfSearch<ControlNode>($"render_{renderTargetIndex}");
            if (renderTarget != null)
            {
                return new ChangeStateAction($"show_{i}", () => renderTarget.StateMachine);
            }

            return new EmptyIntervalAction();
        }

        /// <summary>
        /// Hook for an extra render-target step after a point animates; empty by default.
        /// </summary>
        protected virtual AbstractIntervalAction GetPointRenderTargetAction(int pointIndex)
        {
            return new EmptyIntervalAction();
        }

        /// <summary>
        /// Hook for the open sound, played alongside the wait for "show"; empty by default.
        /// </summary>
        protected virtual AbstractIntervalAction PlayOpenMapSound()
        {
            return new EmptyIntervalAction();
        }

        /// <summary>
        /// Hook for the close sound, played alongside the hide series; empty by default.
        /// </summary>
        protected virtual AbstractIntervalAction PlayCloseMapSound()
        {
            return new EmptyIntervalAction();
        }

        #endregion
    }
}
