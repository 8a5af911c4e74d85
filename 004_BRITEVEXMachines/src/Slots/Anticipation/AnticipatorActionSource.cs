/*
 * Registers named animation-set factories for the anticipation feature and hands each one out to
 * every presenter in AnticipatorPresenters. On initialization it finds the required foreground
 * holder and the optional background holder in the root scene, attaches a reference render object
 * to each, and stores the event dispatcher. The "Prepare animation" set must be built before the
 * others, because building it calls Init on each presenter with the holders, render objects,
 * geometry, configs and loaded scene-object resource. The Start, per-reel and End sets merge the
 * presenters' actions in parallel, and End then disposes the scene-object resource.
 * AnticipatorPresenters must be set before any set is built, since every factory iterates it.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;
using Evtero.Scene.V3;
using Evtero.Components;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Contract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using Evtero.Actions;
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation
{
    public class AnticipatorActionSource: FeatureActionSourceBase
    {
        /// <summary>
        /// Node names looked up breadth-first in the root scene. The first must exist; the second
        /// may be absent.
        /// </summary>
        private const string AnticipatorsHolderName = "anticipators_holder";
        private const string AnticipatorsBackgroundHolderName = "anticipators_background_holder";
        /// <summary>
        /// InitPresenter passes this resource's instance to the presenters, and EndAnimFunc
        /// disposes the same resource once the presenters' end actions finish.
        /// </summary>
        private const string AnticipatorsAnimationComponentPath = "slot/anticipators/scene.object";

        /// <summary>
        /// Only the setter is public, so presenters are injected after construction. A null list
        /// makes every set factory throw when it iterates.
        /// </summary>
        public IReadOnlyList<IAnticipatorPresenter> AnticipatorPresenters { private get; set; }

        /// <summary>
        /// FillAnimationSets reads GameFieldIndex and ReelsAmount from each entry to register the
        /// per-reel sets; the list is also forwarded to the presenters.
        /// </summary>
        private readonly IReadOnlyList<GameFieldGeometryModel> _gameFieldGeometryModel;
        private readonly IReadOnlyList<AnticipationResourceConfig> _anticipationResourceConfigs;

        private ContainerNode _anticipatorHolder;
        private ContainerNode _anticipatorBackgroundHolder;
        
        private ReferenceAnticipatorsRenderObject _referenceAnticipatorsRenderObject;
        /// <summary>
        /// Stays null when the scene has no background holder, and presenters then receive null for
        /// it in their init context.
        /// </summary>
        private ReferenceAnticipatorsRenderObject _referenceBackgroundAnticipatorsRenderObject;

        private ISlotEventDispatcher _eventDispatcher;

        public AnticipatorActionSource(IReadOnlyList<AnticipationResourceConfig> anticipationResourceConfigs, IReadOnlyList<GameFieldGeometryModel> gameFieldGeometryModel)
        {
            _anticipationResourceConfigs = anticipationResourceConfigs;
            _gameFieldGeometryModel = gameFieldGeometryModel;
        }

        /// <summary>
        /// The foreground holder goes first. If it is missing, InvalidOperationException is thrown
        /// before the background holder or the dispatcher is set up.
        /// </summary>
        protected override void OnInitialize(IFeatureInitializeContext initializeContext)
        {
            InitializeHolder(initializeContext);
            InitializeBackgroundHolder(initializeContext);

            _eventDispatcher = initializeContext.EventDispatcher;
        }

        /// <summary>
        /// Keys are set names and values build the action when the set is played. A field with
        /// GameFieldIndex 0 and 5 reels adds ten per-reel keys, "... Anim Set Id 0 0" through "...
        /// 0 4" for bounce and the same for stop. Dictionary.Add throws ArgumentException on a
        /// duplicate key, so two geometry models with the same GameFieldIndex fail here.
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            var dict = new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"Prepare animation", PrepareAnimFunc},
                {"Start Set", StartAnimFunc},
                {"End Set", EndAnimFunc}
            };

            foreach (var gameFieldData in _gameFieldGeometryModel)
            {
                for (var reelIndex = 0; reelIndex < gameFieldData.ReelsAmount; reelIndex++)
                {
                    // A for loop variable is shared across iterations, so each lambda needs its
                    // own copy. Without it, every closure would see the final value, ReelsAmount.
                    var reelIndexRef = reelIndex;
                    var gameFieldIndex = gameFieldData.GameFieldIndex;
                    
                    // The bounce set passes ReelDirectionChange and the stopped set passes
                    // ReelStoped. Each presenter gets both calls for every reel and chooses which
                    // one to act on.
                    dict.Add($"Anticipation On Bounce Each Reel Anim Set Id {gameFieldIndex} {reelIndexRef}",
                        (info, context) => EachReelAnimFunc(gameFieldIndex, reelIndexRef, info, context, ReelEventTrigger.ReelDirectionChange));
                    
                    dict.Add($"Anticipation On Reel Stopped Each Reel Anim Set Id {gameFieldIndex} {reelIndexRef}",
                        (info, context) => EachReelAnimFunc(gameFieldIndex, reelIndexRef, info, context, ReelEventTrigger.ReelStoped));
                }
            }

            return dict;
        }

        private void InitializeHolder(IFeatureInitializeContext initializeContext)
        {
            // BfSearch returns null when no node has this name, and that case is turned into the
            // exception below.
            _anticipatorHolder = initializeContext.RootScene.BfSearch<ContainerNode>(AnticipatorsHolderName);

            if (_anticipatorHolder == null)
            {
                throw new InvalidOperationException($"There is no anticipation holder '{AnticipatorsHolderName}' in the slot resource");
            }

            _referenceAnticipatorsRenderObject = new ReferenceAnticipatorsRenderObject(_anticipatorHolder.Game);

            // If the new render object already has a parent, it is detached first, so it ends up
            // attached under the holder.
            if (_referenceAnticipatorsRenderObject.Parent != null)
            {
                ((ContainerNode) _referenceAnticipatorsRenderObject.Parent).RemoveChild(_referenceAnticipatorsRenderObject);
            }
            
            _anticipatorHolder.AddChild(_referenceAnticipatorsRenderObject);
        }
        
        private void InitializeBackgroundHolder(IFeatureInitializeContext initializeContext)
        {
            _anticipatorBackgroundHolder = initializeContext.RootScene.BfSearch<ContainerNode>(AnticipatorsBackgroundHolderName);

            if (_anticipatorBackgroundHolder == null)
            {
                // The background holder is optional. Returning here leaves both background fields
                // null.
                return;
            }
            
            _referenceBackgroundAnticipatorsRenderObject = new ReferenceAnticipatorsRenderObject(_anticipatorBackgroundHolder.Game);

            if (_referenceBackgroundAnticipatorsRenderObject.Parent != null)
            {
                ((ContainerNode) _referenceBackgroundAnticipatorsRenderObject.Parent).RemoveChild(_referenceBackgroundAnticipatorsRenderObject, ComponentRemoveMode.DoNotDisposeMode);
            }
            
            _anticipatorBackgroundHolder.AddChild(_referenceBackgroundAnticipatorsRenderObject);
        }

        /// <summary>
        /// Presenter initialization happens right away while the set is built. The returned
        /// parallel action has no children, so this set adds no animations of its own.
        /// </summary>
        private AbstractIntervalAction PrepareAnimFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            InitPresenter(featureBuilderViewInfo, actionFeatureContext);

            return actionBuilder.Build();
        }

        private AbstractIntervalAction StartAnimFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (var presenter in AnticipatorPresenters)
            {
                actionBuilder.Add(presenter.StartAnim(featureBuilderViewInfo, actionFeatureContext));
            }

            return actionBuilder.Build();
        }

        private AbstractIntervalAction EndAnimFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (var presenter in AnticipatorPresenters)
            {
                actionBuilder.Add(presenter.EndAnim(featureBuilderViewInfo, actionFeatureContext));
            }

            var sceneObjectResourceReference = featureBuilderViewInfo.GetResourceReferenceByPath(AnticipatorsAnimationComponentPath);
            
            // The series order makes the resource disposal wait until every presenter's end action
            // has completed.
            return new SeriesAction(
                actionBuilder.Build(),
                new DisposeResourceAction(sceneObjectResourceReference)
            );
            
        }
        
        /// <summary>
        /// Forwards the trigger unchanged, so filtering by ReelDirectionChange or ReelStoped is
        /// left to each presenter.
        /// </summary>
        private AbstractIntervalAction EachReelAnimFunc(int gameFieldIndex, int reelIndex, IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext, ReelEventTrigger reelEventTrigger)
        {
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (var presenter in AnticipatorPresenters)
            {
                actionBuilder.Add(presenter.EachReelAnim(gameFieldIndex, reelIndex, featureBuilderViewInfo, actionFeatureContext, reelEventTrigger));
            }
            
            return actionBuilder.Build();
        }

        private void InitPresenter(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // This reference must resolve here, since its Instance is read without a check. Every
            // presenter receives the same instance.
            var resourceReference = featureBuilderViewInfo.GetResourceReferenceByPath(AnticipatorsAnimationComponentPath);
            
            foreach (var presenter in AnticipatorPresenters)
            {
                // A new context is built for each presenter, but they all share the same holders,
                // render objects, lists and dispatcher.
                presenter.Init(new BaseAnticipatorInitContext(
                    _anticipationResourceConfigs,
                    _referenceAnticipatorsRenderObject,
                    _referenceBackgroundAnticipatorsRenderObject,
                    _gameFieldGeometryModel,
                    actionFeatureContext.PositionOnReelsDto, 
                    _anticipatorHolder, 
                    resourceReference.Instance,
                    _eventDispatcher));
            }
        }
        
    }
}
