/*
 * Reel action source that switches every reel animation factory between its base behavior and an
 * icon multi-reel source, depending on a respin flag. The flag is refreshed from the current
 * response whenever a "RespinBegin" or "RespinEnd" simple event arrives. Each refresh is followed
 * by RebuildReelActions so the stored start and stop actions match the new mode. Each override
 * checks IsRespin and delegates either to base or to IconMultiReelActionSourceComponent, except
 * StopHighlightFunc, which always delegates to the icon source.
 */
using System.Collections.Generic;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelActions;
using BRITEVEX.Machines.Slots.Games.Common.Modifiers;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.ReelsActions
{
    internal class CashSlotMultiReelsActionSourceComponent : ReelsActionSourceComponent
    {
        /// <summary>
        /// False until a respin event arrives, so base behavior is used from the start.
        /// </summary>
        protected bool IsRespin;
        /// <summary>
        /// The source that replaces base behavior while IsRespin is true.
        /// </summary>
        protected readonly IconMultiReelActionSourceComponent IconMultiReelActionSourceComponent;

        public CashSlotMultiReelsActionSourceComponent(IconMultiReelActionSourceComponent iconMultiReelActionSourceComponent)
        {
            IconMultiReelActionSourceComponent = iconMultiReelActionSourceComponent;
        }

        /// <summary>
        /// The event is always passed on to the base handler after the flag is updated.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            if (e.IsSimpleEvent("RespinBegin"))
            {
                RespinBegin();
            }
            else if (e.IsSimpleEvent("RespinEnd"))
            {
                RespinEnd();
            }

            return base.HandleEvent(e);
        }

        private void RespinBegin()
        {
            // The flag comes from the response, not from which event arrived, so RespinBegin can
            // still set it to false.
            IsRespin = CurrentResponse.Respin.NextSpinWillBeRespin;
            // Rebuilds the actions so the Create*ReelActions overrides below are called again
            // under the new flag.
            RebuildReelActions();
        }

        /// <summary>
        /// Reads the same response flag as RespinBegin, so after a response with
        /// NextSpinWillBeRespin true, RespinEnd leaves respin mode on.
        /// </summary>
        private void RespinEnd()
        {
            IsRespin = CurrentResponse.Respin.NextSpinWillBeRespin;
            RebuildReelActions();
        }

        /// <summary>
        /// Named start actions come from base outside respins and from the icon source during them.
        /// </summary>
        public override KeyValuePair<string, ReelStartFunc>[] CreateStartReelActions()
        {
            if (!IsRespin)
            {
                return base.CreateStartReelActions();
            }

            return IconMultiReelActionSourceComponent.CreateStartReelActions();
        }

        /// <summary>
        /// Named stop actions are chosen the same way as the start actions.
        /// </summary>
        public override KeyValuePair<string, ReelStopFunc>[] CreateStopReelActions()
        {
            if (!IsRespin)
            {
                return base.CreateStopReelActions();
            }

            return IconMultiReelActionSourceComponent.CreateStopReelActions();
        }

        /// <summary>
        /// The previous, current and next reel start infos are passed unchanged to whichever source
        /// is chosen.
        /// </summary>
        public override IIntervalActionBuilder[] StartReelFunc(EngineReelsStartAnimationDto engineReelsStartAnimationDto, ReelStartAnimationInfo previousReelStartAnimationInfo,
            ReelStartAnimationInfo currentReelStartAnimationInfo,
            ReelStartAnimationInfo nextReelStartAnimationInfo)
        {
            if (!IsRespin)
            {
                return base.StartReelFunc(engineReelsStartAnimationDto, previousReelStartAnimationInfo, currentReelStartAnimationInfo, nextReelStartAnimationInfo);
            }

            return IconMultiReelActionSourceComponent.StartReelFunc(engineReelsStartAnimationDto, previousReelStartAnimationInfo, currentReelStartAnimationInfo, nextReelStartAnimationInfo);
        }

        /// <summary>
        /// Delayed stop actions follow the same switch, with all arguments passed through.
        /// </summary>
        public override IIntervalActionBuilder[] DelayStopReelFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo,
            ReelStopAnimationInfo currentReelStopAnimationInfo,
            ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            if (!IsRespin)
            {
                return base.DelayStopReelFunc(engineReelsStopAnimationDto, previousReelStopAnimationInfo, currentReelStopAnimationInfo, nextReelStopAnimationInfo);
            }

            return IconMultiReelActionSourceComponent.DelayStopReelFunc(engineReelsStopAnimationDto, previousReelStopAnimationInfo, currentReelStopAnimationInfo, nextReelStopAnimationInfo);
        }

        /// <summary>
        /// Stop actions follow the same switch.
        /// </summary>
        public override IIntervalActionBuilder[] StopReelFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo,
            ReelStopAnimationInfo currentReelStopAnimationInfo,
            ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            if (!IsRespin)
            {
                return base.StopReelFunc(engineReelsStopAnimationDto, previousReelStopAnimationInfo, currentReelStopAnimationInfo, nextReelStopAnimationInfo);
            }

            return IconMultiReelActionSourceComponent.StopReelFunc(engineReelsStopAnimationDto, previousReelStopAnimationInfo, currentReelStopAnimationInfo, nextReelStopAnimationInfo);
        }

        /// <summary>
        /// Actions that wait for a reel to stop follow the same switch.
        /// </summary>
        public override IIntervalActionBuilder[] WaitReelStoppedFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo,
            ReelStopAnimationInfo currentReelStopAnimationInfo,
            ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            if (!IsRespin)
            {
                return base.WaitReelStoppedFunc(engineReelsStopAnimationDto, previousReelStopAnimationInfo, currentReelStopAnimationInfo, nextReelStopAnimationInfo);
            }

            return IconMultiReelActionSourceComponent.WaitReelStoppedFunc(engineReelsStopAnimationDto, previousReelStopAnimationInfo, currentReelStopAnimationInfo, nextReelStopAnimationInfo);
        }

        /// <summary>
        /// Not gated by IsRespin: highlight stopping comes from the icon source in both modes.
        /// </summary>
        public override IIntervalActionBuilder[] StopHighlightFunc(EngineReelsStartAnimationDto engineReelsStartAnimationDto, ReelStartAnimationInfo previousReelStartAnimationInfo,
            ReelStartAnimationInfo currentReelStartAnimationInfo,
            ReelStartAnimationInfo nextReelStartAnimationInfo)
        {
            return IconMultiReelActionSourceComponent.StopHighlightFunc(engineReelsStartAnimationDto, previousReelStartAnimationInfo, currentReelStartAnimationInfo, nextReelStartAnimationInfo);
        }
    }
}
