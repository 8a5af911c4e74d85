/*
 * Builds the interval actions for a roaming-wild feature. FillAnimationSets maps four set names to
 * functions that each take the current view info and feature context and return one action.
 * OnInitialize has to run first so FeatureHolder is set. Start Set adds the feature's resource
 * instance to that holder. Show Set places every moving wild on its start cell and sets its draw
 * order, then runs all moves together with the moving sound, then plays the stop sound; Reset Set
 * runs a per-wild reset together with stopping the moving sound, and End Set disposes the
 * resource. Almost every hook returns a zero-length empty action here, leaving visuals and sound
 * to subclasses.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.RoamingWild;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.RoamingWild
{
    public class RoamingWildActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// Container that Start Set adds the resource instance to; the base looks it up in
        /// OnInitialize, and a subclass may look it up under another id.
        /// </summary>
        protected ContainerNode FeatureHolder;

        /// <summary>
        /// Each entry's function is called with the view info and feature context for that set and
        /// returns the action that plays it.
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
                       {
                           {"Start Set", StartSetFunc},
                           {"Show Set", ShowSetFunc},
                           {"Reset Set", ResetSetFunc},
                           {"End Set", EndSetFunc},
                       };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            FeatureHolder = featureInitializeContext.RootScene.FindById<ContainerNode>("holder_feature");
        }

        private AbstractIntervalAction StartSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            // The resource is found by GetResourceReferencePath, so overriding that path changes
            // what is added here, animated in Show and Reset, and disposed in End Set.
            var resourceReference = featureBuilderViewInfo.GetResourceReferenceByPath(GetResourceReferencePath());
            return new AddChildToHolderAction(FeatureHolder, resourceReference.Instance, true);

        }

        private AbstractIntervalAction EndSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            // Disposes the resource found at the same path that Start Set added to the holder.
            return new DisposeResourceAction(featureBuilderViewInfo.GetResourceReferenceByPath(GetResourceReferencePath()));
        }

        private AbstractIntervalAction ShowSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            // The explicit cast throws InvalidCastException if the current view DTO is not a
            // RoamingWildModelDto.
            var viewDto = (RoamingWildModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            // With no moves the set is a zero-length action, and neither the resource lookup nor
            // the sounds run.
            if (viewDto.MovingIcons.Count == 0)
            {
                return new EmptyIntervalAction(0);
            }

            var resourceReference = featureBuilderViewInfo.GetResourceReferenceByPath(GetResourceReferencePath());
            // The reel-position DTO at index 0 is used for every wild's start placement and move.
            var positionOnReelsEngineDto = featureContext.PositionOnReelsDto.GetPositionOnReelsEngineDto(0);

            var iconsAnimations = new List<AbstractIntervalAction>();
            var intialSetAnimations = new List<AbstractIntervalAction>();
            // For each move this queues a placement and a draw-order action for the start phase
            // and a move animation for the second phase; the move hook gets the resource root
            // rather than the node, so it finds the node itself.
            foreach (var roamingWild in viewDto.MovingIcons)
            {

                var clonedWild = GetRoamingWildSceneObject(roamingWild.FromLocation, resourceReference.Instance);
                intialSetAnimations.Add(SetIconToInitialPositionAction(clonedWild, roamingWild.FromLocation, positionOnReelsEngineDto));
                intialSetAnimations.Add(SetDrawOrderAction(clonedWild, roamingWild));
                iconsAnimations.Add(GetWildMovingAnimation(resourceReference.Instance, positionOnReelsEngineDto, roamingWild.FromLocation,
                    roamingWild.ToLocation, roamingWild.Multiplier));
            }
            // The moving sound is added to the move group, so it starts at the same time as the
            // wild moves.
            iconsAnimations.Add(GetPlaySoundWildMoving(resourceReference.Instance));
            // Every start placement finishes before any move begins, and the stop sound plays only
            // after the whole move group has finished.
            return new SeriesAction(
                new ParallelInterval(intialSetAnimations),
                new ParallelInterval(iconsAnimations),
            GetPlaySoundWildStop(resourceReference.Instance)
            );
        }

        private AbstractIntervalAction ResetSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            var viewDto = (RoamingWildModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            if (viewDto.MovingIcons.Count == 0)
            {
                return new EmptyIntervalAction(0);
            }

            var resourceReference = featureBuilderViewInfo.GetResourceReferenceByPath(GetResourceReferencePath());

            // Each wild's reset and the moving-sound stop are built into one parallel action, so
            // they all start together.
            var actionBuilder = ParallelActionBuilder.CreateActionBuilder();
            foreach (var move in viewDto.MovingIcons)
            {
                actionBuilder.Add(ResetRoamingWildsAnimation(resourceReference.Instance, move.FromLocation));
            }
            actionBuilder.Add(GetStopSoundWildMoving(resourceReference.Instance));

            return actionBuilder.Build();

        }

        /// <summary>
        /// The base plays no sound, so this hook and the next two return zero-length empty actions.
        /// </summary>
        protected virtual AbstractIntervalAction GetPlaySoundWildMoving(AbstractNode root)
        {
            return new EmptyIntervalAction(0);
        }

        protected virtual AbstractIntervalAction GetStopSoundWildMoving(AbstractNode root)
        {
            return new EmptyIntervalAction(0);
        }

        protected virtual AbstractIntervalAction GetPlaySoundWildStop(AbstractNode root)
        {
            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// The base does not animate movement; subclasses return the actual move of the wild from
        /// fromPosition to toPosition.
        /// </summary>
        protected virtual AbstractIntervalAction GetWildMovingAnimation(AbstractNode root, PositionOnReelsEngineDto positionOnReelsEngineDto, IIconLocation fromPosition, IIconLocation toPosition, int multiplier)
        {
            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// Places the wild's node on the cell given by the location's reel and line indexes before
        /// it moves.
        /// </summary>
        protected virtual AbstractIntervalAction SetIconToInitialPositionAction(AbstractNode iconSo, IIconLocation position, PositionOnReelsEngineDto positionOnReelsEngineDto)
        {
            return new ChangePositionOnReelAction(positionOnReelsEngineDto, position.ReelIndex, position.LineIndex, () => iconSo, true);
        }

        protected virtual AbstractIntervalAction SetDrawOrderAction(AbstractNode iconSo, MoveIconInfo iconInfo)
        {
            return new EmptyIntervalAction(0);
        }

        protected virtual AbstractIntervalAction ResetRoamingWildsAnimation(AbstractNode root, IIconLocation fromPosition)
        {
            return new EmptyIntervalAction(0);
        }

        protected virtual string GetResourceReferencePath()
        {
            // Resource path shared by all four sets.
            return @"slot/popups/RoamingWild/scene.object";
        }

        /// <summary>
        /// Finds a wild's node by an id built from its location, so the resource must contain one
        /// node per cell that can start a move.
        /// </summary>
        protected ControlNode GetRoamingWildSceneObject(IIconLocation position, AbstractNode root)
        {
            var objId = GetWildStateNameByPosition(position);
            return root.FindById<ControlNode>(objId);
        }

        protected string GetWildStateNameByPosition(IIconLocation position)
        {
            return $"reel{position.ReelIndex}_line{position.LineIndex}";
        }

        protected void SetDrawOrder(AbstractNode obj, MoveIconInfo iconInfo)
        {
            obj.DrawOrder = iconInfo.FromLocation.LineIndex + iconInfo.Multiplier;
        }
    }
}
