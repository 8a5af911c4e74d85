/*
 * Builds the animation sets for the blast icon feature, with each named set mapped to a method
 * that returns an interval action. OnInitialize must run first: it takes the scene holders,
 * dispatcher, random source and reel engines from the multi-engine context. PrepareAnimation must
 * run before the intro, win, end and reset sets, because it loads the resource and, on its first
 * call, looks up the nodes those sets read. The win set places and fills one node per sticky
 * position, plays the blast icon, flies the nodes to the win text, dispatches the win amount and
 * icon replacement events, then waits for the shadow to hide. The stop set returns the resource to
 * its default state and disposes it.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Fsm;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.GenericExtensions;
using BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Dtos;
using BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Events;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.SlotEventDispatcher;
using System;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using SM.TextValueFormatter.Implementation.Container;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BlastIconFeature.Diagnostic;


namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BlastIconFeature
{
    public class BlastIconFeatureActionSource : FeatureActionSourceBase
    {
        private readonly RangeFormatContainer _rangeFormatContainer;
        /// <summary>
        /// Guards the one-time node lookup and shadow reparenting in PrepareAnimation. Once it is
        /// true, later calls keep the nodes found in the first resource instance, even though
        /// _resource is reassigned on each call.
        /// </summary>
        private bool _isInitialized;
        private Random _random;

        BitmapTextNode _flyTarget;
        private ContainerNode _holderBlast;
        private ContainerNode _holderBlastShadow;
        private ControlNode _blastShadowNode;
        private ControlNode _anticipateNode;
        private ControlNode _lightningNode;

        private ControlNode _renderNode;
        private ResourceReference _resource;
        private MultiEngineFeatureInitializeContext _initializeContext;
        private ISlotEventDispatcher _dispatcher;

        private IReadOnlyList<ReelEngine> _reelEngines;

        public BlastIconFeatureActionSource(RangeFormatContainer rangeFormatContainer)
        {
            _rangeFormatContainer = rangeFormatContainer;
        }

        /// <summary>
        /// Keys are the set names this source answers to. Each value is called with the view info
        /// and action context to build that set's action.
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"Prepare animation", PrepareAnimation},
                {"Intro Set",  IntroBlastAnticipation},
                {"Play Set", BlastIconWinAnimation},
                {"End Set", EndAnticipationAnim},
                {"Stop Set", StopBlastAnimation},
                {"Reset Set", ResetAnticipationAnim},
                {"Recovery Set", RecoveryBlastAnimation}
            };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            // The cast throws if the context is not a MultiEngineFeatureInitializeContext.
            _initializeContext = (MultiEngineFeatureInitializeContext)featureInitializeContext;
            _holderBlast = _initializeContext.RootScene.FindById<ContainerNode>("holder_feature");
            _holderBlastShadow = _initializeContext.RootScene.FindById<ContainerNode>("shadow_holder");
            _dispatcher = _initializeContext.EventDispatcher;
            _random = _initializeContext.Random;
            _reelEngines = _initializeContext.ReelEngines;
        }

        private AbstractIntervalAction IntroBlastAnticipation(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            IActionBuilder builder = SeriesActionBuilder.CreateActionBuilder();
            BlastIconFeatureDto feature = (BlastIconFeatureDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            // If a blast icon landed, the frame anticipates the first entry's position. Otherwise
            // a random anticipation position is framed. If both lists are empty, the built series
            // has no steps.
            if (feature.BlastIconsInfo.Count > 0)
            {
                builder.Add(GetAnticipationAnim(feature.BlastIconsInfo.First().Key, actionFeatureContext));
            }
            else if(feature.BlastAnticipationInfo.Count > 0)
            {
                // Random.Next(n) returns 0 to n-1, so with 3 entries the index is 0, 1 or 2.
                var iconInfo = feature.BlastAnticipationInfo[_random.Next(feature.BlastAnticipationInfo.Count)];
                builder.Add(GetAnticipationAnim(iconInfo, actionFeatureContext));
            }

            return builder.Build();
        }


        private AbstractIntervalAction BlastIconWinAnimation(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            BlastIconFeatureDto feature = (BlastIconFeatureDto) featureBuilderViewInfo.CurrentFeatureViewDto;
            IActionBuilder seriesBuilder = SeriesActionBuilder.CreateActionBuilder();

            if (feature.BlastIconsInfo.Count > 0)
            {
                IActionBuilder parallelWinChangesBuilder = ParallelActionBuilder.CreateActionBuilder();
                IActionBuilder parallelChangePositionBuilder = ParallelActionBuilder.CreateActionBuilder();
                IActionBuilder statusesBuilder = ParallelActionBuilder.CreateActionBuilder();
                IActionBuilder parallelFlyingBuilder = ParallelActionBuilder.CreateActionBuilder();

                // Only the first entry is used: its key is the icon's cell and its value is the
                // atlas index passed to the icon replacement event.
                var blastIconInfo = feature.BlastIconsInfo.First().Key;
                int indexInAtlas = feature.BlastIconsInfo.First().Value;

                var engine = _reelEngines[blastIconInfo.GameFieldIndex];
                var blastIconEntity = engine.GetStopedEntity(blastIconInfo.ReelIndex, blastIconInfo.LineIndex);

                // Each sticky position uses the node "blast_icon_{Position}". Value.Key is the
                // amount formatted into txt_win, and Value.Value picks the win state, so a value
                // of 3 gives "win_3".
                foreach (var position in feature.BlastStickyInfo)
                {
                    var winNode = _resource.Instance.FindById<ControlNode>(string.Format("blast_icon_{0}", position.Key.Position));
                    var winTxt = winNode.FindById<BitmapTextNode>("txt_win");
                    
                    // These default-state changes run together with the lightning wait further on,
                    // which resets every win node after the blast.
                    statusesBuilder.Add(new ChangeStateAction("default", () => winNode.StateMachine));
                    parallelChangePositionBuilder.Add(new SeriesAction(
                        new ChangePositionOnReelAction(actionFeatureContext.PositionOnReelsDto.GetPositionOnReelsEngineDto(position.Key.GameFieldIndex),
                            position.Key.ReelIndex, position.Key.LineIndex, () => winNode, false),
                        new ChangeTextAction(_rangeFormatContainer.Format(position.Value.Key),
                            () => winTxt, false)));
                    parallelWinChangesBuilder.Add(
                        new ChangeStateAction(
                            $"win_{position.Value.Value}",
                            () => winNode.StateMachine));
                    // Each node moves to the bottom panel's WinValueTxt node, with a duration
                    // argument of 500.
                    parallelFlyingBuilder.Add(winNode.GetMoveAction(
                        _flyTarget, 500));
                }

                seriesBuilder.Add(parallelChangePositionBuilder.Build());
                
                // Starts the blast icon's animation on its reel engine, next to a 500 delay, so
                // this step lasts at least that long.
                seriesBuilder.Add(new ParallelInterval(
                    new FuncIntervalAction(()=>
                    {
                        engine.StartAnimation(blastIconEntity, string.Empty);
                    }, true),
                    new DelayAction(500)));

                // The win states, a bounded wait for the render node's show-to-default change, and
                // the shadow's show state after a 1000 delay all run in parallel.
                seriesBuilder.Add(new ParallelInterval(
                    parallelWinChangesBuilder.Build(),

                    new MaxDelayWrapperAction(
                        new WaitAndChangeStateAction
                        (
                            "show",
                            "default",
                            _renderNode,
                            true),
                        5000, _dispatcher, "WaitAndChange", false),

                    new SeriesAction(
                        new DelayAction(1000),
                        new ChangeStateAction("show", () => _blastShadowNode.StateMachine)
                        )
                    ));

                // The flights run beside a 350 delay and are capped at 5000, so a node whose move
                // does not finish cannot stall the series.
                seriesBuilder.Add(new MaxDelayWrapperAction(
                    new ParallelInterval(parallelFlyingBuilder.Build(), new DelayAction(350)),
                    5000, _dispatcher, "fly", false));

                // Resets the lightning node's X before waiting for it to reach "blue".
                seriesBuilder.Add(new MaxDelayWrapperAction(CorrectNodePosition(_lightningNode), 5000, _dispatcher, "CorrectNodePosition", false));

                seriesBuilder.Add(new ParallelInterval(
                    statusesBuilder.Build(),

                    new MaxDelayWrapperAction(
                        new WaitStateAction("blue", new StateMachineSource(() => _lightningNode.StateMachine)),
                        5000, _dispatcher, "LightningBlast", false),
                
                    new MaxDelayWrapperAction(
                        new DispatchEventAction(_dispatcher, new BlastIconWinAmountEvent(feature.BlastIconWin), true),
                        5000, _dispatcher, "BlastIconWinAmountEvent", false)
                ));
                //Replacement of icons
                seriesBuilder.Add(new MaxDelayWrapperAction(new DispatchEventAction(_dispatcher, new IconReplacementEvent(
                    new List<IconReplacementDto>
                    {
                        new IconReplacementDto(new[] {blastIconInfo}, indexInAtlas)
                    }), true), 5000, _dispatcher, "IconReplacement", false));

                // Waits for the shadow node's state machine to reach "hide", capped at 5000.
                seriesBuilder.Add(new MaxDelayWrapperAction(
                    new WaitStateAction("hide", new StateMachineSource(()=> _blastShadowNode.StateMachine)),
                    5000, _dispatcher, "Hide", false));
            }
            // The whole series is capped at 15000. With no blast icon, the series is empty and the
            // wrapper finishes at once.
            return new MaxDelayWrapperAction(seriesBuilder.Build(), 15000, _dispatcher, "BlastIconWinAnimation", true);
        }

        /// <summary>
        /// Moves the anticipation node onto the given cell. It then shows the frame and dispatches
        /// the start event together, so BlastIconAnticipationComponent can listen for that reel's
        /// stop. It then holds for 1200.
        /// </summary>
        private AbstractIntervalAction GetAnticipationAnim(ReelLinePositionIconInfo iconInfo, IActionFeatureContext actionFeatureContext)
        {
            IActionBuilder seriesBuilder = SeriesActionBuilder.CreateActionBuilder();

            seriesBuilder.Add(new ChangePositionOnReelAction(actionFeatureContext.PositionOnReelsDto.GetPositionOnReelsEngineDto(iconInfo.GameFieldIndex), 
                iconInfo.ReelIndex, iconInfo.LineIndex,
                () => _anticipateNode, false));

            seriesBuilder.Add(new ParallelInterval(
                new ChangeStateAction("show_frame", () => _anticipateNode.StateMachine),
                new DispatchEventAction(_dispatcher, 
                            new BlastIconAnticipationStartEvent(iconInfo.ReelIndex, iconInfo.LineIndex, iconInfo.GameFieldIndex),
                            true)
            ));
            seriesBuilder.Add(new DelayAction(1200));

            return seriesBuilder.Build();
        }

        private AbstractIntervalAction PrepareAnimation(IFeatureBuilderViewInfo featureBuilderViewInfo,
           IActionFeatureContext actionFeatureContext)
        {
            IActionBuilder seriesBuilder = SeriesActionBuilder.CreateActionBuilder();
            // Reassigned on every call, so the stop set disposes the most recently prepared
            // resource.
            _resource = featureBuilderViewInfo.GetResourceReferenceByPath("slot/popups/blastIcons/scene.object");

            if (!_isInitialized)
            {
                _flyTarget = _initializeContext.BottomPanelLayer.BfSearch<BitmapTextNode>("WinValueTxt");

                _anticipateNode = _resource.Instance.FindById<ControlNode>("blast_anticipation");
                _lightningNode = _resource.Instance.FindById<ControlNode>("lightning");
                _blastShadowNode = _resource.Instance.FindById<ControlNode>("bg_shadow");
                _renderNode = _resource.Instance.BfSearch<AbstractNode>("frame_anim").FindById<ControlNode>("render");
                // Moves the shadow node out of the resource tree into the shadow holder. This
                // happens once, which lets the shadow sit in a separate layer.
                seriesBuilder.Add(new RemoveChildFromHolderAction(_blastShadowNode, true));
                seriesBuilder.Add(new AddChildToHolderAction(_holderBlastShadow, _blastShadowNode, true));
                _isInitialized = true;
            }

            // Runs on every call: it attaches the resource instance to the feature holder and
            // shows it.
            seriesBuilder.Add(new AddChildToHolderAction(_holderBlast, _resource.Instance, true));
            seriesBuilder.Add(new ChangeStateAction("show", ()=> _resource.ControlInstance.StateMachine));
            return seriesBuilder.Build();
        }

        private AbstractIntervalAction EndAnticipationAnim(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            return new ChangeStateAction("hide", () => _anticipateNode.StateMachine);
        }

        private AbstractIntervalAction ResetAnticipationAnim(IFeatureBuilderViewInfo featureBuilderViewInfo,
           IActionFeatureContext actionFeatureContext)
        {
            // Hides the frame only when the first active state is "show_frame"; otherwise it
            // returns a zero-length empty action. First() throws if the state machine has no
            // active state.
            return _anticipateNode.StateMachine.GetActiveStates().First().Id == "show_frame" ? 
                EndAnticipationAnim(featureBuilderViewInfo, actionFeatureContext) : (AbstractIntervalAction)new EmptyIntervalAction(0);
        }

        private AbstractIntervalAction StopBlastAnimation(IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            // After disposal, _resource refers to a disposed resource until PrepareAnimation loads
            // it again.
            return new SeriesAction(
                new ChangeStateAction("default", () => _resource.ControlInstance.StateMachine),
                new DisposeResourceAction(_resource)
                );
        }

        private AbstractIntervalAction RecoveryBlastAnimation(IFeatureBuilderViewInfo featureBuilderViewInfo,
           IActionFeatureContext actionFeatureContext)
        {
            BlastIconFeatureDto feature = (BlastIconFeatureDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            // The 0.01 threshold skips zero or negligible recovered wins: 0.005 returns an empty
            // action, and 2.5 dispatches the win amount event.
            if (feature.InitialWin > 0.01)
                return new DispatchEventAction(_dispatcher, new BlastIconWinAmountEvent(feature.InitialWin), true);
            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// The target is computed when the set is built, not when the action runs. A parent X of
        /// 120 gives -120, while a parent X of 0 or below leaves the node at 0.
        /// </summary>
        private AbstractIntervalAction CorrectNodePosition(AbstractNode node)
        {
            float targetNodePosition = 0f;
            float parentNodePosition = _initializeContext.RootScene.Parent.TransformModel.Position.X;
            if (parentNodePosition > targetNodePosition)
            {
                targetNodePosition -= parentNodePosition;
            }
            return new FuncIntervalAction(
                () =>
                {
                    node.TransformModel.PositionX = targetNodePosition;
                },
                true);
        }
    }

}
