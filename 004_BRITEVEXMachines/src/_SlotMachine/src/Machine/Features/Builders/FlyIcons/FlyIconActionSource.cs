/*
 * Builds the actions for a fly-icon feature: icons from a popup resource are placed on their reel
 * and line cells and then moved to a pin node. OnInitialize must run first, because it caches the
 * holder, the pin and the reel engine that the action factories read. FillAnimationSets exposes
 * the factories by set name. "Anim Set" creates and shows the resource, and "End Set" disposes it
 * by the same path. Subclasses supply the asynchronous fly step and a per-icon change step through
 * virtual hooks.
 */
using System;
using System.Linq;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FlyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.FlyIcons
{
    public class FlyIconActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// Node the popup is attached to and detached from during "Anim Set"; it is null until
        /// OnInitialize runs.
        /// </summary>
        protected ContainerNode FeatureHolder;
        /// <summary>
        /// Target node that every flying icon moves toward.
        /// </summary>
        protected AbstractNode PinCenter;
        protected ReelEngine ReelEngine;


        protected override System.Collections.Generic.Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new System.Collections.Generic.Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
                   {
                       { "FlyAsync", this.FlyAsyncFunc },
                       { "WaitFlyAsync", this.WaitFlyAsync },
                       { "Anim Set", this.AnimFunc },
                       { "End Set", this.EndFunc }
                   };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            // The cast throws InvalidCastException if any other IFeatureInitializeContext
            // implementation is passed in.
            var fic = (FeatureInitializeContext) featureInitializeContext;

            this.FeatureHolder = fic.RootScene.BfSearch<ContainerNode>("holder_feature");

            this.PinCenter = fic.RootScene.BfSearch("pin_flyIcon");

            this.ReelEngine = fic.ReelEngine;
        }

        protected virtual AbstractIntervalAction FlyAsyncFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            return new EmptyIntervalAction();
        }

        protected virtual AbstractIntervalAction WaitFlyAsync(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // Waits until the player's channel named "FlyChanellId" stops; that id must match
            // wherever the channel is started.
            return new WaitForChannelStopAction("FlyChanellId", actionFeatureContext.AnimationPlayer);
        }

        protected virtual AbstractIntervalAction AnimFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // Throws InvalidCastException unless the current view DTO is a FlyIconModelDto.
            var dto = (FlyIconModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;

            ResourceReference flyIconsResource = featureBuilderViewInfo.GetResourceReferenceByPath("slot/popups/progressbar/icon/scene.object");
            // The instance is created while the action is being built, not when it runs, because
            // CreateCollectActions needs it right away to find the icon nodes.
            flyIconsResource.Create();

            // Attaches the popup, plays its fly sound, flies all icons, then detaches the popup;
            // the resource itself is disposed by "End Set".
            return new SeriesAction(
                new AddChildToHolderAction(this.FeatureHolder, flyIconsResource.Instance),
                new PlaySoundViaStatesAction(
                    "play",
                    "default",
                    () => flyIconsResource.Instance.BfSearch<ControlNode>("sound_fly")),
                this.CreateCollectActions(actionFeatureContext, dto, flyIconsResource),
                new RemoveChildFromHolderAction(flyIconsResource.Instance));
        }

        protected AbstractIntervalAction CreateCollectActions(IActionFeatureContext actionFeatureContext, FlyIconModelDto dto, ResourceReference flyIconsResource)
        {
            if (flyIconsResource.Instance == null)
            {
                throw new NullReferenceException("flyIconsResource.Instance can not be null.");
            }

            var rootSceneObject = flyIconsResource.Instance.FindByType<ContainerNode>().FirstOrDefault();
            if (rootSceneObject == null)
            {
                throw new NullReferenceException("rootSceneObject can not be null.");
            }

            // Builds one parallel child per fly info, finding each node by name (Position 4 gives
            // "icon_4"). Every icon uses the reel position data at index 0.
            return AbstractIntervalActionUtils.CollectActions(
                dto.FlyIconInfos,
                ParallelActionBuilder.CreateActionBuilder(dto.FlyIconInfos.Count),
                rootSceneObject,
                info => $"icon_{info.Position}",
                (t, o) => this.CreateFlyingIconAnimationAction(t, o, actionFeatureContext.PositionOnReelsDto.GetPositionOnReelsEngineDto(0), this.PinCenter));
        }


        protected AbstractIntervalAction EndFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // Disposes the same path that AnimFunc creates, so a path change must be made in both
            // places.
            return new DisposeResourceAction(featureBuilderViewInfo.GetResourceReferenceByPath("slot/popups/progressbar/icon/scene.object"));
        }

        protected virtual AbstractIntervalAction CreateFlyingIconAnimationAction(ReelLinePositionIconInfo flyIconInfo, ControlNode flyingIcon, PositionOnReelsEngineDto positionOnReelsEngineDto, AbstractNode pinCenter)
        {
            // The length of the icon's "anim" state sets how long the move to the pin takes.
            int duration = (int)flyingIcon.FindStateDuration("anim");

            // Snaps the icon onto its reel and line cell, starts "anim", runs the change hook,
            // moves it to the pin, then returns it to "default".
            return new SeriesAction(
                    new ChangePositionOnReelAction(
                        positionOnReelsEngineDto,
                        flyIconInfo.ReelIndex,
                        flyIconInfo.LineIndex,
                        () => flyingIcon,
                        false),
                    new ChangeStateAction("anim", () => flyingIcon.StateMachine),
                    this.GetChangeIconAction(flyIconInfo),
                    ActionHelpers.GetMoveAction(flyingIcon, pinCenter, duration, null),
                    new ChangeStateAction("default", () => flyingIcon.StateMachine, true));
        }

        protected virtual AbstractIntervalAction GetChangeIconAction(ReelLinePositionIconInfo flyIconInfo)
        {
            // Hook that runs between starting the animation and the move; it does nothing by
            // default.
            return new EmptyIntervalAction();
        }
    }
}
