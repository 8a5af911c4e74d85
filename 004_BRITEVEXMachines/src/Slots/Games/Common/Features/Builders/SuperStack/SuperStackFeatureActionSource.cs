/*
 * Provides the animations for the super stack feature. OnInitialize has to run first, because it
 * caches the feature holder node, the symbol size, the icon model and the reel engine that the
 * animation functions read later. The Anim Set attaches the super stack resource instance to the
 * holder while moving it to the described reel and line, then plays the stack. During the stack,
 * the additional icons start animating, the icon sound plays while the state machine waits for the
 * size state and then returns to default, and finally the additional icons stop. The End Set
 * disposes the resource found by the same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using ReelsEngine;
using static ReelsEngine.BaseGame.ActionPlans;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.Contracts.Views;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.SuperStack;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using BRITEVEX.Machines.Slots.Games.Common.SuperStacks;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.SuperStack
{
    public class SuperStackFeatureActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// This is the container named holder_feature, found by a breadth-first search of the root
        /// scene; super stack instances are attached to it.
        /// </summary>
        protected ContainerNode FeatureHolder;
        protected Evtero.Vector2D SymbolSize;
        protected IIconModel IconModel;
        protected ReelEngine ReelEngine;

        /// <summary>
        /// Only the Anim Set and End Set ids are served by this source.
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"Anim Set", AnimFunc},
                {"End Set", EndFunc}
            };
        }

        protected override void OnInitialize(IFeatureInitializeContext initializeContext)
        {
            // The cast requires the concrete FeatureInitializeContext; any other implementation of
            // the interface throws InvalidCastException here.
            var featureInitializeContext = (FeatureInitializeContext)initializeContext;                        
            FeatureHolder = featureInitializeContext.RootScene.BfSearch<ContainerNode>("holder_feature");
            SymbolSize = featureInitializeContext.ReelEngine.InternalConfig.SymbolSize;
            this.IconModel = featureInitializeContext.IconModel;
            this.ReelEngine = featureInitializeContext.ReelEngine;
        }

        private AbstractIntervalAction AnimFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            var superStackFeatureModel = (SuperStackFeatureModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            // The resource is looked up by the path that the data builder formatted from the icon
            // id.
            var superStackResourceReference = featureBuilderViewInfo.GetResourceReferenceByPath(superStackFeatureModel.ResourcePath);
            // EngineIndex selects which reel engine's positions apply.
            // SuperStackFeatureDataBuilder sets it to 0, and the position-and-size builder sets it
            // to the configured game field index.
            var positionOnReelsEngineDto = featureContext.PositionOnReelsDto.GetPositionOnReelsEngineDto(superStackFeatureModel.EngineIndex);
            // Attaching and positioning run in parallel, so the instance is placed as it appears.
            // X is passed as the reel and Y as the line, and the lambda reads Instance only when
            // the action runs. The stack animation starts only after both steps finish.
            return new SeriesAction(new ParallelInterval(new AddChildToHolderAction(FeatureHolder, superStackResourceReference.Instance, true),
                                                         new ChangePositionOnReelAction(positionOnReelsEngineDto, 
                                                                                        superStackFeatureModel.SuperStackDescription.Position.X, 
                                                                                        superStackFeatureModel.SuperStackDescription.Position.Y,
                                                                                        () => superStackResourceReference.Instance,
                                                                                        false)), 
                                    GetSuperStackAction(superStackResourceReference.ControlInstance, superStackFeatureModel.SuperStackDescription));

        }

        private AbstractIntervalAction EndFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            var superStackFeatureModel = (SuperStackFeatureModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            // This disposes the same resource reference that AnimFunc used, found again through
            // the model's ResourcePath.
            return new DisposeResourceAction(featureBuilderViewInfo.GetResourceReferenceByPath(superStackFeatureModel.ResourcePath));
        }

        /// <summary>
        /// Virtual so a game can replace the stack animation. The default runs three steps in
        /// series over the description's AdditionalIcons.
        /// </summary>
        protected virtual AbstractIntervalAction GetSuperStackAction(ControlNode superStack, SuperStackDescription description)
        {
            var startActions = new List<AbstractIntervalAction>(description.AdditionalIcons.Count);
            // Each additional icon's cell is addressed on the reel engine by its ReelId and RowId.
            startActions.AddRange(description.AdditionalIcons.Select(icon => Line.StartAnimationOnIcon(ReelEngine, icon.ReelId, icon.RowId, string.Empty)));

            var stopActions = new List<AbstractIntervalAction>(description.AdditionalIcons.Count);
            stopActions.AddRange(description.AdditionalIcons.Select(icon => Line.StopAnimationOnIcon(ReelEngine, icon.ReelId, icon.RowId, string.Empty)));

            // The order is all start actions, then the sound and state animation together, then
            // all stop actions, so the additional icons keep animating for the whole stack
            // animation.
            return
                new SeriesAction(new ParallelInterval(startActions),                                 
                                new ParallelInterval(new PlaySoundOnceAction(() => IconModel.GetIconSound(description.IconId), true, true), 
                                                new SeriesAction(
                                                            new AnimationActions.StateMachine.WaitStateAction($"{description.Size.Height}x{description.Size.Width}",
                                                                                                    new AnimationActions.StateMachine.StateMachineSource(() => superStack.StateMachine)),
                                                            new AnimationActions.StateMachine.ChangeStateAction("default", () => superStack.StateMachine, false))),
                                new ParallelInterval(stopActions));
        }
    }
}
