/*
 * Builds the animation sets for sticky wilds that carry a multiplier. Init caches the current
 * StickyWildMultiplierFeatureModelDto and the popup resource reference. ComposePositionalActions
 * finds each position's node in the popup instance and runs a per-icon delegate, and the set
 * builders play the results in parallel. Animation state names come from the multiplier. For
 * example, multiplier 3 gives "mult_x3_static", "mult_x3_transparent" or "mult_x3_anim". The Start
 * set chooses per icon: new icons are placed and set to static, icons whose multiplier changed
 * first wait on their anim state, and the rest simply go static. The End set resets the icons,
 * writes the wild into the reel cells and disposes the popup.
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
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.StickyIcon;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.StickyWild.StickyWildMultiplier
{
    public class StickyWildMultiplierFeatureActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// Resource path of the popup that holds one "reel{r}_line{l}" node per sticky cell.
        /// </summary>
        protected readonly string RespinStickyWildMultiplierPopupPath;
        /// <summary>
        /// Draw id written into each sticky cell by EndIconFunc.
        /// </summary>
        protected readonly int WildIconIndex;
        protected readonly string FeatureHolderId;

        /// <summary>
        /// Reassigned by Init on every set build except Intro. Per-icon helpers index into it by
        /// position order.
        /// </summary>
        protected StickyWildMultiplierFeatureModelDto FeatureModelDto;
        protected ResourceReference ResourceInfo;
        protected ReelEngine ReelEngine;
        protected ContainerNode FeatureHolder;

        public StickyWildMultiplierFeatureActionSource(string respinStickyWildMultiplierPopupPath, int wildIconIndex, string featureHolderId)
        {
            RespinStickyWildMultiplierPopupPath = respinStickyWildMultiplierPopupPath;
            WildIconIndex = wildIconIndex;
            FeatureHolderId = featureHolderId;
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            // nothing
        }

        /// <summary>
        /// Compared with the plain sticky wild source, this adds a "Transparent Icon Set" that
        /// switches each icon to its multiplier's transparent state.
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
                       {
                           {"Intro Set", IntroSetFunc},
                           {"Start Set", StickyIconsSetFunc},
                           {"Recovery Set", RecoverySetFunc},
                           {"Transparent Icon Set", TransparentIconSetFunc},
                           {"End Set", EndSetFunc}
                       };
        }

        /// <summary>
        /// The cast throws InvalidCastException when the current view DTO is not a
        /// StickyWildMultiplierFeatureModelDto.
        /// </summary>
        protected void Init(IFeatureBuilderViewInfo featureBuilderViewInfo)
        {
            FeatureModelDto = (StickyWildMultiplierFeatureModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            ResourceInfo = featureBuilderViewInfo.GetResourceReferenceByPath(RespinStickyWildMultiplierPopupPath);
        }

        /// <summary>
        /// Does not call Init. It resolves the popup reference itself, so it does not depend on the
        /// cached FeatureModelDto or ResourceInfo.
        /// </summary>
        protected AbstractIntervalAction IntroSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var featureMainNode = featureBuilderViewInfo.GetResourceReferenceByPath(RespinStickyWildMultiplierPopupPath);
            return new AddChildToHolderAction(FeatureHolder, featureMainNode.Instance, true);
        }

        protected virtual AbstractIntervalAction StickyIconsSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            Init(featureBuilderViewInfo);
            return new ParallelInterval(ComposePositionalActions(actionFeatureContext, StickyIconFunc));
        }

        /// <summary>
        /// Reuses the cached positions to switch every icon to its transparent variant, whatever
        /// its sticky state.
        /// </summary>
        private AbstractIntervalAction TransparentIconSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            Init(featureBuilderViewInfo);
            return new ParallelInterval(ComposePositionalActions(actionFeatureContext, TransparentIconFunc));
        }

        /// <summary>
        /// Virtual, so a subclass can replace the recovery behaviour while keeping the Init call
        /// order.
        /// </summary>
        protected virtual AbstractIntervalAction RecoverySetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            Init(featureBuilderViewInfo);
            return new ParallelInterval(ComposePositionalActions(actionFeatureContext, RecoveryStickyIconFunc));
        }

        /// <summary>
        /// The per-icon reset runs fully before the popup resource is disposed, because the icon
        /// nodes belong to that resource.
        /// </summary>
        private AbstractIntervalAction EndSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            Init(featureBuilderViewInfo);
            return new SeriesAction
            {
                new ParallelInterval(ComposePositionalActions(actionFeatureContext, EndIconFunc)),
                new DisposeResourceAction(ResourceInfo)
            };
        }

        /// <summary>
        /// Recovery places each icon on its cell and sets it straight to the static state, skipping
        /// any anim wait. For example, multiplier 2 gives "mult_x2_static".
        /// </summary>
        private AbstractIntervalAction RecoveryStickyIconFunc(int index, ControlNode stickyIcon, IActionFeatureContext actionFeatureContext)
        {
            var animationSetName = $"mult_x{FeatureModelDto.StickyIconsPosition[index].Multiplier}_static";

            return new SeriesAction
            {
                new ChangePositionOnReelAction(actionFeatureContext.PositionOnReelsDto.GetPositionOnReelsEngineDto(0),
                                               FeatureModelDto.StickyIconsPosition[index].IconStickyWildInfo.ReelIndex,
                                               FeatureModelDto.StickyIconsPosition[index].IconStickyWildInfo.LineIndex, () => stickyIcon, true),
                new ChangeStateAction(animationSetName, () => stickyIcon.StateMachine)
            };
        }

        /// <summary>
        /// Switches state without moving the icon. The placement from an earlier set is assumed to
        /// still hold.
        /// </summary>
        protected virtual AbstractIntervalAction TransparentIconFunc(int index, ControlNode stickyIcon, IActionFeatureContext actionFeatureContext)
        {
            var animationSetName = $"mult_x{FeatureModelDto.StickyIconsPosition[index].Multiplier}_transparent";

            return new ChangeStateAction(animationSetName, () => stickyIcon.StateMachine, true);
        }

        /// <summary>
        /// Resets the overlay to "default" and then writes WildIconIndex into the matching reel
        /// cell.
        /// </summary>
        private AbstractIntervalAction EndIconFunc(int index, ControlNode stickyIcon, IActionFeatureContext actionFeatureContext)
        {
            return new QuickSeriesAction
            {
                new ChangeStateAction("default", () => stickyIcon.StateMachine),
                new ChangeReelIconDrawIdAction(ReelEngine, WildIconIndex, FeatureModelDto.StickyIconsPosition[index].IconStickyWildInfo.ReelIndex, FeatureModelDto.StickyIconsPosition[index].IconStickyWildInfo.LineIndex, true)
            };
        }

        /// <summary>
        /// The array keeps the order of StickyIconsPosition, so index i in the delegate refers to
        /// the same DTO entry. A zero-length positions array yields an empty array, and the
        /// parallel set then has no children.
        /// </summary>
        protected virtual AbstractIntervalAction[] ComposePositionalActions(IActionFeatureContext actionFeatureContext, Func<int, ControlNode, IActionFeatureContext, AbstractIntervalAction> composeActionsDelegate)
        {
            var count = FeatureModelDto.StickyIconsPosition.Length;
            var result = new AbstractIntervalAction[count];
            for (var i = 0; i < count; i++)
            {
                var stickyWildIcon = ResourceInfo.Instance.BfSearch<ControlNode>($"reel{FeatureModelDto.StickyIconsPosition[i].IconStickyWildInfo.ReelIndex}_line{FeatureModelDto.StickyIconsPosition[i].IconStickyWildInfo.LineIndex}");
                result[i] = composeActionsDelegate(i, stickyWildIcon, actionFeatureContext);
            }
            return result;
        }

        protected AbstractIntervalAction StickyIconFunc(int index, ControlNode stickyIcon, IActionFeatureContext actionFeatureContext)
        {
            // Reel geometry is always taken from entry 0 of PositionOnReelsDto.
            return GetStickyIconBehavior(stickyIcon, FeatureModelDto.StickyIconsPosition[index], actionFeatureContext.PositionOnReelsDto.GetPositionOnReelsEngineDto(0));
        }

        /// <summary>
        /// The checks run in order. TurnOn wins over IsChangeMultiplier, so a newly added icon is
        /// only placed and set static even when its multiplier changed. Sticky or TurnOff icons
        /// without a change also just go static.
        /// </summary>
        private AbstractIntervalAction GetStickyIconBehavior(ControlNode stickyIcon, IconStickyPositionStateWithMultiplier stickyDto, PositionOnReelsEngineDto positionOnReelsEngineDto)
        {
            if (stickyDto.IconStickyWildInfo.State == StickyState.TurnOn)
            {
                return AddNewStickyIconAnimation(stickyIcon, stickyDto, positionOnReelsEngineDto);
            }
            if (stickyDto.IsChangeMultiplier)
            {
                return ChangeMultiplierAnimation(stickyIcon, stickyDto);
            }
            return TurnOffTransparentByIcon(stickyIcon, stickyDto.Multiplier);
        }

        /// <summary>
        /// Moves the icon onto its reel cell first, so the static state shows at the right
        /// position.
        /// </summary>
        protected virtual AbstractIntervalAction AddNewStickyIconAnimation(ControlNode stickyIcon, IconStickyPositionStateWithMultiplier stickyDto, PositionOnReelsEngineDto positionOnReelsEngineDto)
        {
            return new SeriesAction
            {
                new ChangePositionOnReelAction(positionOnReelsEngineDto, stickyDto.IconStickyWildInfo.ReelIndex,
                                               stickyDto.IconStickyWildInfo.LineIndex, () => stickyIcon, true),
                TurnOffTransparentByIcon(stickyIcon, stickyDto.Multiplier)
            };
        }

        /// <summary>
        /// Waits until the icon's state machine reaches the multiplier's anim state, then settles
        /// it on the static state of the same multiplier. For example, multiplier 5 waits on
        /// "mult_x5_anim" and then sets "mult_x5_static".
        /// </summary>
        protected virtual AbstractIntervalAction ChangeMultiplierAnimation(ControlNode stickyIcon, IconStickyPositionStateWithMultiplier stickyDto)
        {
            var multiplier = stickyDto.Multiplier;
            var name = $"mult_x{multiplier}_anim";

            return new SeriesAction
            {
                new WaitStateAction(name, new StateMachineSource(() => stickyIcon.StateMachine)),
                TurnOffTransparentByIcon(stickyIcon, multiplier)
            };
        }

        /// <summary>
        /// Shared by all three Start-set branches, so every icon ends the Start set in its
        /// multiplier's static state.
        /// </summary>
        protected AbstractIntervalAction TurnOffTransparentByIcon(ControlNode stickyIcon, int multiplier)
        {
            var animationSetName = $"mult_x{multiplier}_static";
            return new ChangeStateAction(animationSetName, () => stickyIcon.StateMachine, true);
        }
    }
}
