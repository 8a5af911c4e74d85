/*
 * Extends the data-driven free-spins animation for a big-icon cash slot with reel engine 0 as its
 * target. Before win lines it disables the bottom panel, plays the expanding wild and super stack
 * animations together, then enables the panel again. The begin-to-free-spin transition keeps the
 * base animation only when the next spin will be the first free spin; otherwise it only dispatches
 * a background sound event. Recovery into free spins rebuilds the big icon from a copy of the view
 * reels. Closing the end popup fills the stopped cells with random icons.
 */
using System;
using Core;
using Core.Controllers.Infra.Events;
using Evtero.Actions.Interval;
using Evtero.Ext;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using SYDENOR.Common.Proto;
using SYDENOR.Common.Proto.Machines;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.IconsAnimation;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.AnimationComponents.BigIcons
{
    class CashSlotBigIconFreeSpinsAnimationComponent : DataDrivenFreeSpinsAnimationComponent
    {
        /// <summary>
        /// These public fields are assigned from outside after construction.
        /// CashSlotsBigIconsContext must be set before the recovery animation is built or the end
        /// popup closes. SuperStackAnimationBuilder must be set before the pre-win-line animation
        /// is built.
        /// </summary>
        public CashSlotBigIconsContext CashSlotsBigIconsContext;
        public IAnimationBuilderBase SuperStackAnimationBuilder;

        readonly MultiEngineReelConfigComponent _multiEngineReelConfigComponent;
        readonly DefaultMultiEngineReelEngineComponent _multiEngineReelEngineComponent;

        public CashSlotBigIconFreeSpinsAnimationComponent(
            MachinesEventAggregator machinesEventAggregator,
            ReelsAnimationBuilderComponent reelsAnimationBuilderComponent,
            DefaultMultiEngineReelEngineComponent multiEngineReelEngineComponent,
            MultiEngineReelConfigComponent multiEngineReelConfigComponent)
            : base(machinesEventAggregator, reelsAnimationBuilderComponent)
        {
            _multiEngineReelEngineComponent = multiEngineReelEngineComponent;
            _multiEngineReelConfigComponent = multiEngineReelConfigComponent;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Because the animation is lazy, the builder runs when the transition plays, so it
            // reads the CurrentResponse of that moment rather than the one present at
            // initialization.
            GameEnvironment.GameStateMachine.FreeSpinRecoveryToFreeSpin
                .SetLazyAnimation(BuildFreeSpinRecoveryToFreeSpinAnimation);
        }

        protected override bool HandleEvent(IEvent e)
        {
            // The popup-closed event is handled here and still passed on to the base, so base
            // handling is kept.
            if (SimpleEventWithId.IsSimpleEvent(e, "CloseFreeSpinEndPopupEvent"))
            {
                EndFreeSpinsPopupClosed();
            }

            return base.HandleEvent(e);
        }

        protected override AbstractIntervalAction GetFeatureAnimationBeforeWinLines()
        {
            var actionBuilder = CompositeActionBuilder.CreateSeriesActionBuilder(FeaturesEventDto);
            actionBuilder.Add(GetDisableBottomPanelAction());
            // Both feature animations run in parallel, and the series waits for the longer one to
            // finish before the bottom panel is enabled again.
            actionBuilder.Add(new ParallelInterval(GetExpandingWildFeatureAnimation(), 
                SuperStackAnimationBuilder.GetFeatureAnimation(FeaturesEventDto)));
            actionBuilder.Add(GetEnableBottomPanelAction());

            return actionBuilder.Build();
        }

        protected override AbstractIntervalAction BuildBeginFreeSpinToFreeSpin()
        {
            // Only the first free spin gets the base transition. Each later one just dispatches
            // the background sound event.
            if (CurrentResponse.Spin.NextSpinWillBeFirstFreeSpin)
            {
                return base.BuildBeginFreeSpinToFreeSpin();
            }

            return new DispatchEventAction(
                GameEnvironment.SlotEventDispatcher,
                new SimpleEventWithId("PlayFreeSpinBackgroundSoundEvent"));
        }

        AbstractIntervalAction BuildFreeSpinRecoveryToFreeSpinAnimation()
        {
            // A copy of the view reels is passed because the command clears and refills the lists.
            // Passing true makes it choose a random big icon rather than reuse the icon already in
            // the view reels.
            return new CreateBigIconOnViewReelCommand(
                    ReelsProbe.CopyReels(CurrentResponse.ViewReels), 
                    _multiEngineReelEngineComponent.ReelEngines[0],
                    CashSlotsBigIconsContext,
                    true)
                .GetCommandResult();
        }

        void EndFreeSpinsPopupClosed()
        {
            // Builds a grid of FieldSize.Width reels by FieldSize.Height cells, filled with ids
            // from HiLowIconIds.
            var viewReels = new GenerateRandomViewReelsCommand(
                _multiEngineReelConfigComponent.FieldSize.Width,
                _multiEngineReelConfigComponent.FieldSize.Height,
                CashSlotsBigIconsContext.HiLowIconIds,
                new Random())
                .GetCommandResult();

            // This command changes viewReels in place; only its side effect on the grid is used,
            // because no result is taken.
            new KillWinLinesOnViewReelsCommand(viewReels, 
                CashSlotsBigIconsContext.HiLowIconIds, 
                new Random(), 
                3)
                .Execute();

            var reelEngine = _multiEngineReelEngineComponent.ReelEngines[0];
            // Every stopped cell on engine 0 gets the grid's id at [reel][cell], so the grid's
            // size must match FieldSize.
            for (int reelNumber = 0; reelNumber < _multiEngineReelConfigComponent.FieldSize.Width; reelNumber++)
            {
                for (int cellNumber = 0; cellNumber < _multiEngineReelConfigComponent.FieldSize.Height; cellNumber++)
                {
                    var stopedEntity = reelEngine.GetStopedEntity(reelNumber, cellNumber);
                    var index = reelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
                    stopedEntity.TrySetEntityIndex(index, viewReels[reelNumber][cellNumber]);
                }
            }
        }

        AbstractIntervalAction GetExpandingWildFeatureAnimation()
        {
            // When the feature is absent, an empty action is returned, so the parallel step
            // finishes when the super stack animation ends.
            if (FeaturesEventDto.IsFeatureAvailable("Expanding Wild"))
            {
                return FeaturesEventDto.GetAnimationById(
                    "Expanding Wild",
                    "Start Set");
            }

            return new EmptyIntervalAction();
        }
    }
}
