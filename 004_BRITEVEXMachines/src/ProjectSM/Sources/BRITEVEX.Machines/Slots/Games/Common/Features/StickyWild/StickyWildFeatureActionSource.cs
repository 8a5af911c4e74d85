/*
 * Builds the animation sequences for the sticky wild respin feature. FillAnimationSets maps set
 * names to builder methods, and every builder first calls Init. Init caches the current
 * StickyWildFeatureModelDto and the popup resource reference in fields that the per-icon helpers
 * read. ComposePositionalActions walks the sticky positions in order, finds the matching node in
 * the popup instance and hands it to a per-icon delegate. The resulting actions run in parallel.
 * The end set resets the icons, writes the wild icon onto the reel cells, and then disposes the
 * popup resource.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.StickyIcon;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.StickyWild
{
    internal class StickyWildFeatureActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// Resource path of the popup, resolved by Init and by GetSoundStickyIcon.
        /// </summary>
        protected readonly string ReSpinStickyWildPopupPath;
        /// <summary>
        /// Draw id written into each sticky cell by EndShowIconFunc, so that the reel itself shows
        /// a wild once the overlay is reset.
        /// </summary>
        protected readonly int WildIconIndex;

        /// <summary>
        /// Reassigned on every set build through Init. Helpers such as ComposePositionalActions and
        /// ChangePositionStickyIcon index into it, so they must run only after Init.
        /// </summary>
        protected StickyWildFeatureModelDto FeatureModelDto;
        protected ResourceReference ResourceInfo;
        protected readonly string FeatureHolderId;
        protected ContainerNode FeatureHolder;
        protected ReelEngine ReelEngine;

        public StickyWildFeatureActionSource(string reSpinStickyWildPopupPath, int wildIconIndex, string featureHolderId)
        {
            ReSpinStickyWildPopupPath = reSpinStickyWildPopupPath;
            WildIconIndex = wildIconIndex;
            FeatureHolderId = featureHolderId;
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
        }

        /// <summary>
        /// Intro attaches the popup. Start only refreshes the cached state and plays nothing.
        /// Recovery places every icon straight into "anim". End resets the icons and disposes the
        /// popup.
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"Intro Set", IntroSetFunc},
                {"Start Set", StickyIconsSetFunc},
                {"Recovery Set", RecoverySetFunc},
                {"End Set", EndSetFunc}
            };
        }

        /// <summary>
        /// The parallel per-icon reset must finish before DisposeResourceAction runs, because the
        /// icon nodes live inside the disposed resource instance.
        /// </summary>
        protected virtual AbstractIntervalAction EndSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            Init(featureBuilderViewInfo);
            var icons = ComposePositionalActions(actionFeatureContext, EndShowIconFunc);
            return new SeriesAction
            {
                new ParallelInterval(icons),
                new DisposeResourceAction(ResourceInfo)
            };
        }

        /// <summary>
        /// A zero-length action lets this set complete immediately, while Init still updates
        /// FeatureModelDto and ResourceInfo for later sets.
        /// </summary>
        protected virtual AbstractIntervalAction StickyIconsSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            Init(featureBuilderViewInfo);
            return new EmptyIntervalAction(0);
        }

        protected virtual AbstractIntervalAction IntroSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            Init(featureBuilderViewInfo);
            // Adds the popup instance from the reference that Init has just cached.
            return new SeriesAction { new AddChildToHolderAction(FeatureHolder, ResourceInfo.Instance, true) };
        }

        /// <summary>
        /// Node names are built from each position. For example, ReelIndex 2 and LineIndex 1 look
        /// up "reel2_line1". The list keeps the order of StickyIconsPosition, so the index passed
        /// to the delegate matches the DTO entry. An empty positions array gives an empty list.
        /// </summary>
        protected List<AbstractIntervalAction> ComposePositionalActions(IActionFeatureContext actionFeatureContext, System.Func<int, ControlNode, IActionFeatureContext, AbstractIntervalAction> composeActionsDelegate)
        {
            var result = new List<AbstractIntervalAction>(FeatureModelDto.StickyIconsPosition.Length);
            for (int i = 0; i < FeatureModelDto.StickyIconsPosition.Length; i++)
            {
                var stickyWildIcon = ResourceInfo.Instance.BfSearch<ControlNode>($"reel{FeatureModelDto.StickyIconsPosition[i].ReelIndex}_line{FeatureModelDto.StickyIconsPosition[i].LineIndex}");
                result.Add(composeActionsDelegate(i, stickyWildIcon, actionFeatureContext));
            }
            return result;
        }

        /// <summary>
        /// Only icons in the TurnOn state animate. Sticky and TurnOff icons get a zero-length
        /// action. A TurnOn icon is moved onto its cell, the sequence waits for the "intro" state,
        /// and then it switches to "anim".
        /// </summary>
        protected virtual AbstractIntervalAction StickyWildIconFunc(int index, ControlNode stickyIcon, IActionFeatureContext actionFeatureContext)
        {
            if (FeatureModelDto.StickyIconsPosition[index].State != StickyState.TurnOn)
            {
                return new EmptyIntervalAction(0);
            }

            return new SeriesAction
            {
                ChangePositionStickyIcon(stickyIcon, index, actionFeatureContext),
                new WaitStateAction("intro", new StateMachineSource(() => stickyIcon.StateMachine)),
                new ChangeStateAction("anim", () => stickyIcon.StateMachine)
            };
        }

        /// <summary>
        /// Recovery skips the intro wait and does not check the state, so every listed icon ends up
        /// placed and in "anim".
        /// </summary>
        protected virtual AbstractIntervalAction RecoveryStickyWildIconFunc(int index, ControlNode stickyIcon, IActionFeatureContext actionFeatureContext)
        {
            return new SeriesAction
            {
                ChangePositionStickyIcon(stickyIcon, index, actionFeatureContext),
                new ChangeStateAction("anim", () => stickyIcon.StateMachine)
            };
        }

        /// <summary>
        /// Resolves the popup reference directly rather than through ResourceInfo, so this works
        /// even before Init has run.
        /// </summary>
        protected ControlNode GetSoundStickyIcon(IFeatureBuilderViewInfo featureBuilderViewInfo, string soundId)
        {
            var featureMainNode = featureBuilderViewInfo.GetResourceReferenceByPath(ReSpinStickyWildPopupPath).Instance;
            return featureMainNode.BfSearch<ControlNode>(soundId);
        }

        protected AbstractIntervalAction ChangePositionStickyIcon(ControlNode stickyIcon, int index, IActionFeatureContext context)
        {
            // Reel geometry is always taken from entry 0 of context.PositionOnReelsDto.
            return new ChangePositionOnReelAction(context.PositionOnReelsDto.GetPositionOnReelsEngineDto(0), FeatureModelDto.StickyIconsPosition[index].ReelIndex, FeatureModelDto.StickyIconsPosition[index].LineIndex, () => stickyIcon, false);
        }

        /// <summary>
        /// Resets the overlay to "default" and then writes WildIconIndex into the reel cell at the
        /// same reel and line.
        /// </summary>
        private AbstractIntervalAction EndShowIconFunc(int index, ControlNode stickyIcon, IActionFeatureContext actionFeatureContext)
        {
            return new QuickSeriesAction
            {
                new ChangeStateAction("default", () => stickyIcon.StateMachine),
                new ChangeReelIconDrawIdAction(ReelEngine, WildIconIndex, FeatureModelDto.StickyIconsPosition[index].ReelIndex, FeatureModelDto.StickyIconsPosition[index].LineIndex, true)
            };
        }

        private void Init(IFeatureBuilderViewInfo featureBuilderViewInfo)
        {
            // The cast throws InvalidCastException if the current view DTO is not a
            // StickyWildFeatureModelDto.
            FeatureModelDto = (StickyWildFeatureModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            ResourceInfo = featureBuilderViewInfo.GetResourceReferenceByPath(ReSpinStickyWildPopupPath);
        }

        /// <summary>
        /// Runs the per-icon recovery actions in parallel and, unlike the end set, leaves the popup
        /// resource in place.
        /// </summary>
        private AbstractIntervalAction RecoverySetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            Init(featureBuilderViewInfo);
            var icons = ComposePositionalActions(actionFeatureContext, RecoveryStickyWildIconFunc);
            return new ParallelInterval(icons);
        }
    }
}
