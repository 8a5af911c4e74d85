/*
 * Builds the animation sets for sticky wild icons that appear on the reels, animate, transform
 * back and are finally written into the reel engine. OnInitialize picks the reel engine and the
 * "holder_feature" container. FillAnimationSets maps eight set names to builder methods. Each
 * builder loads the shared "slot/popups/stickywild/scene.object" resource, collects its
 * "sticky_{0}" children and animates those at the icon positions taken from a
 * TransformedStickyIconsFeatureViewDto, using a child's index in that list as its reel position.
 * Start, Stick On and Recovery attach the scene to the holder, Hide detaches it, and End replaces
 * the reel entities beneath the sticky icons before disposing the resource.
 */
using Linq.Extras;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.Machines.Slots.Components.Actions.SceneExtentionActions;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.EntityReplacement;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.TransformedStickyIcons;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using FlyIcon = System.Func<BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IFeatureBuilderViewInfo, BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IActionFeatureContext, Evtero.Actions.AbstractIntervalAction>;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ActionSources.TransformedStickyIcons
{
    public class TransformedStickyIconsFeatureActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// ReelEngine and FeatureHolder are null until OnInitialize runs. StickyAppearance uses
        /// FeatureHolder, and EndFunc uses ReelEngine.
        /// </summary>
        protected ReelEngine ReelEngine;
        protected ContainerNode FeatureHolder;

        private readonly int _engineIndex;
        /// <summary>
        /// Icon id written into the reel engine at the sticky positions when the End set runs.
        /// </summary>
        private readonly int _stickyWildIconId;

        /// <summary>
        /// engineIndex selects both the reel engine in OnInitialize and the per-engine reel
        /// positions in PlaceStickyIcons.
        /// </summary>
        public TransformedStickyIconsFeatureActionSource(int stickyWildIconId,int engineIndex = 0)
        {
            _engineIndex = engineIndex;
            _stickyWildIconId = stickyWildIconId;
        }

        protected override void OnInitialize(BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IFeatureInitializeContext featureInitializeContext)
        {
            ReelEngine = featureInitializeContext.ReelEngines[_engineIndex];
            // FeatureHolder is the ContainerNode named "holder_feature" that BfSearch finds in the
            // root scene.
            FeatureHolder = featureInitializeContext.RootScene.BfSearch<ContainerNode>("holder_feature");
        }

        protected override Dictionary<string, FlyIcon> FillAnimationSets()
        {
            // Start and Recovery use all sticky icons, while Stick On uses only the new ones.
            // Recovery skips the transition and sets the icons straight to static0.
            return new Dictionary<string, FlyIcon>
            {
                {"Start Set", StartFunc},
                {"Stick On Set", NewStickyFunc},
                {"Recovery Set", RecoveryFunc},
                {"Update Set", UpdateFunc},
                {"Anim Set", AnimFunc},
                {"Hide Set", HideFunc},
                {"Intro Set", IntroFunc},
                {"End Set", EndFunc}
            };
        }

        protected virtual AbstractIntervalAction UpdateFunc(
            BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IFeatureBuilderViewInfo featureBuilderViewInfo,
            BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IActionFeatureContext featureContext)
        {
            // Reverts the icons listed as unsticky: they play transition1 then static1 through the
            // "backTransitionRender" render node. With no unsticky icons, an EmptyIntervalAction
            // is returned, so the set still yields an action.
            var featureViewDto = (TransformedStickyIconsFeatureViewDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            var stickyResource = featureBuilderViewInfo.GetResourceReferenceByPath("slot/popups/stickywild/scene.object");

            var iconObjects =  FindSceneObjectsByPattern(stickyResource);
                var renderNode = stickyResource.Instance.BfSearch<RenderTargetNode>("backTransitionRender")
                .BfSearch<ControlNode>("render");
            var positions = GetPositions(featureViewDto.UnstickyIcons);
            //unsticky icons
            return  positions.Any()? StickyBackTransformation(positions, iconObjects, renderNode) :
                new EmptyIntervalAction();

        }



        protected virtual AbstractIntervalAction AnimFunc(
            BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IFeatureBuilderViewInfo featureBuilderViewInfo,
            BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IActionFeatureContext featureContext)
        {
            var featureViewDto = (TransformedStickyIconsFeatureViewDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            // Animates the sticky icons that take part in winning lines.
            return AnimFuncBase(featureBuilderViewInfo, featureViewDto.StickyInWinLines);
        }

        protected virtual AbstractIntervalAction IntroFunc(
            BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IFeatureBuilderViewInfo featureBuilderViewInfo,
            BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IActionFeatureContext featureContext)
        {
            var featureViewDto = (TransformedStickyIconsFeatureViewDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            // The cast to AbstractIntervalAction gives both branches of the conditional a common
            // type.
            return featureViewDto.StickyIconsToAnim.Any()? AnimFuncBase(featureBuilderViewInfo, featureViewDto.StickyIconsToAnim) :
                (AbstractIntervalAction) new EmptyIntervalAction();
        }

        protected AbstractIntervalAction AnimFuncBase(BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IFeatureBuilderViewInfo featureBuilderViewInfo, IEnumerable<ReelLinePositionIconInfo> stickyIcons)
        {
            // Uses the "wildRender" node as the render target and plays "anim" then "static0" on
            // the icons at the given positions.
            var stickyResource = featureBuilderViewInfo.GetResourceReferenceByPath("slot/popups/stickywild/scene.object");
            var iconObjects = FindSceneObjectsByPattern(stickyResource);
            var renderNode = stickyResource.Instance.BfSearch<AbstractNode>("wildRender")
                .BfSearch<ControlNode>("render");
            return AnimStickyInWinLines(GetPositions(stickyIcons), iconObjects, renderNode);
        }


        /// <summary>
        /// Forward transform: transition0 followed by static0. It is virtual, so derived sources
        /// can change it. StickyBackTransformation uses the reverse pair, transition1 and static1.
        /// </summary>
        protected virtual AbstractIntervalAction StickyTransformation(int[] stickyIconsPositions, ControlNode[] iconObjects, ControlNode rt)
        {
            return AnimStickyBase(stickyIconsPositions, iconObjects, rt, "transition0", "static0");
        }

        protected AbstractIntervalAction AnimStickyBase(int[] stickyIconsPositions, ControlNode[] iconObjects, ControlNode rt, string animState, string staticState)
        {
            return new SimpleAnimWithRenderTargetAction(animState, staticState,
                "show", rt, true, GetIconObjectsByPositions(stickyIconsPositions, iconObjects));
        }

        /// <summary>
        /// Moves, in parallel, the scene child whose index equals each icon's Position to that
        /// icon's place on the reels of engine _engineIndex. A Position that is negative or not
        /// below the number of children throws IndexOutOfRangeException. The loop-local icon gives
        /// each lambda its own node.
        /// </summary>
        protected AbstractIntervalAction PlaceStickyIcons(IEnumerable<BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons.ReelLinePositionIconInfo> icons, 
            PositionOnReelsDto positionOnReelsDto, ControlNode[] iconObjects)
        {
            var parBuilder = ParallelActionBuilder.CreateActionBuilder();
            foreach (ReelLinePositionIconInfo linePositionIconInfo in icons)
            {
                var icon = iconObjects[linePositionIconInfo.Position];
                parBuilder.Add(new ChangePositionOnReelAction(positionOnReelsDto.GetPositionOnReelsEngineDto(_engineIndex), linePositionIconInfo, () => icon,true));
            }
            return parBuilder.Build();
        }

        protected int[] GetPositions(IEnumerable<ReelLinePositionIconInfo> icons)
        {
            // Keeps the input order and any duplicates.
            return icons.Select(i => i.Position).ToArray();
        }

        protected virtual ControlNode[] FindSceneObjectsByPattern(ResourceReference resourceReference)
        {
            // The order of this array is what the rest of the class treats as reel position, so
            // index i must be the child for position i.
            return resourceReference.Instance.GetAllChildByPattern<ControlNode>("sticky_{0}").ToArray();
        }

        private AbstractIntervalAction StartFunc(BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IFeatureBuilderViewInfo featureBuilderViewInfo, BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IActionFeatureContext featureContext)
        {
            return StickyAppearance(featureBuilderViewInfo, featureContext);
        }


        private AbstractIntervalAction NewStickyFunc(
            BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IFeatureBuilderViewInfo featureBuilderViewInfo,
            BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IActionFeatureContext featureContext)
        {
            return StickyAppearance(featureBuilderViewInfo, featureContext,false,true);
        }

        private AbstractIntervalAction RecoveryFunc(BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IFeatureBuilderViewInfo featureBuilderViewInfo, 
            BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IActionFeatureContext featureContext)
        {
            return StickyAppearance(featureBuilderViewInfo, featureContext, true);
        }

        /// <summary>
        /// Order matters: the scene is added to FeatureHolder before the icons are positioned and
        /// animated. The icons placed and the positions animated come from the same list:
        /// NewStickyIcons when onlyNew is set, otherwise StickyIcons.
        /// </summary>
        protected virtual AbstractIntervalAction StickyAppearance(
            BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IFeatureBuilderViewInfo featureBuilderViewInfo,
            BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IActionFeatureContext featureContext,
            bool isRestore = false, bool onlyNew = false)
        {
            var featureViewDto = (TransformedStickyIconsFeatureViewDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            var stickyResource = featureBuilderViewInfo.GetResourceReferenceByPath("slot/popups/stickywild/scene.object");
            var iconObjects = FindSceneObjectsByPattern(stickyResource);
            var renderNode = stickyResource.Instance.BfSearch<RenderTargetNode>("transitionRender")
                .BfSearch<ControlNode>("render");
            var positions = GetPositions(onlyNew?featureViewDto.NewStickyIcons :featureViewDto.StickyIcons);
            var builder = SeriesActionBuilder.CreateActionBuilder();
            builder.Add(new AddChildToHolderAction(FeatureHolder, stickyResource.Instance));
            builder.Add(PlaceStickyIcons(onlyNew ? featureViewDto.NewStickyIcons : featureViewDto.StickyIcons,
                featureContext.PositionOnReelsDto, iconObjects));
            // Both candidate actions are built before AddIf sees its flag, because C# evaluates
            // arguments first. The transition action is therefore constructed even on restore.
            builder.AddIf(!isRestore, StickyTransformation(positions, iconObjects, renderNode));
            builder.AddIf(isRestore, StickyToStatic(positions, iconObjects));
            return builder.Build();
        }

        private AbstractIntervalAction HideFunc(
            BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IFeatureBuilderViewInfo featureBuilderViewInfo,
            BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IActionFeatureContext featureContext)
        {
            // Only detaches the scene from the holder. The resource stays loaded for later sets
            // until End disposes it.
            return new RemoveChildFromHolderAction(featureBuilderViewInfo.GetResourceReferenceByPath("slot/popups/stickywild/scene.object").Instance);
        }



        private AbstractIntervalAction EndFunc(
            BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IFeatureBuilderViewInfo featureBuilderViewInfo,
            BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IActionFeatureContext featureContext)
        {

            var featureViewDto = (TransformedStickyIconsFeatureViewDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            var stickyResource = featureBuilderViewInfo.GetResourceReferenceByPath("slot/popups/stickywild/scene.object");
            // Entity replacement runs before the sticky scene resource is disposed, so the reels
            // already hold the sticky wild id by then.
            return new SeriesAction(ReplaceEntitiesUnderSticked(featureViewDto.StickyIcons),
            new DisposeResourceAction(stickyResource));
        }

        private AbstractIntervalAction StickyBackTransformation(int[] stickyIconsPositions, ControlNode[] iconObjects, ControlNode rt)
        {
            return AnimStickyBase(stickyIconsPositions, iconObjects, rt, "transition1", "static1");
        }

        private AbstractIntervalAction AnimStickyInWinLines(int[] stickyIconsPositions, ControlNode[] iconObjects, ControlNode rt)
        {
            return AnimStickyBase(stickyIconsPositions, iconObjects, rt, "anim", "static0");
        }

        protected AbstractIntervalAction StickyToStatic(int[] stickyIconsPositions, ControlNode[] iconObjects)
        {
            var objects = GetIconObjectsByPositions(stickyIconsPositions, iconObjects);

            // Sets the chosen objects straight to static0 with no transition; this is the restore
            // path.
            return new ChangeAllItemToStateAction(objects, ParallelActionBuilder.CreateActionBuilder(), "static0", false);
        }

        protected ControlNode[] GetIconObjectsByPositions(int[] stickyIconsPositions, ControlNode[] iconObjects)
        {
            // Keeps the objects whose index appears in the positions, in iconObjects order rather
            // than positions order. For example, positions [4, 1] over 6 children give [child1,
            // child4], and a repeated position still yields one object. Positions with no matching
            // index are ignored.
            return iconObjects.Where((o, i) => stickyIconsPositions.IndexOf(i) != -1).ToArray();
        }

        private AbstractIntervalAction ReplaceEntitiesUnderSticked(IEnumerable<ReelLinePositionIconInfo> icons)
        {
            // The positions of all sticky icons go, with _stickyWildIconId, to
            // ReplaceIconEntitiesByPositionsCommand on the initialized ReelEngine.
            var pos = icons.ToArray().Select(iconInfo => iconInfo.Position).ToArray();

            return new RunCommandAction(new ReplaceIconEntitiesByPositionsCommand(ReelEngine, _stickyWildIconId, pos), true);
        }
    }
}
