/*
 * Extends the base respin animation for a big-icon cash slot in three places. When free spins
 * resume after respins, the big icon is rebuilt on reel engine 0 in parallel with the base
 * restore, keeping the icon found in the view reels. Recovery into respins that came from a free
 * spin also dispatches the StartFreeSpinAfterClosedWelcomePopup event alongside the base recovery.
 * When the jackpot indication feature is available, the stop-to-respins animation first waits for
 * the jackpot indication channel to stop. CashSlotsBigIconsContext is a public field and must be
 * assigned before free spins are restored.
 */
using Evtero.Actions.Interval;
using SYDENOR.Common.Proto;
using SYDENOR.Common.Proto.Machines;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Common.SlotEvents;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.Actions.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.AnimationComponents.BigIcons
{
    class CashSlotBigIconRespinAnimationComponent : CashSlotRespinAnimationComponent
    {
        public CashSlotBigIconsContext CashSlotsBigIconsContext;

        readonly DefaultMultiEngineReelEngineComponent _multiEngineReelEngineComponent;
        /// <summary>
        /// The player is taken from the component once, in the constructor, and later used to wait
        /// on the jackpot indication channel.
        /// </summary>
        readonly IChannelControllable _animationPlayer;

        public CashSlotBigIconRespinAnimationComponent(
            MachinesEventAggregator machinesEventAggregator,
            ReelsAnimationBuilderComponent reelsAnimationBuilderComponent,
            MultiIndependentReelEngineEventSystemComponent engineComponent,
            DefaultMultiEngineReelEngineComponent multiEngineReelEngineComponent,
            AnimationPlayerComponent animationPlayerComponent)
            : base(machinesEventAggregator, reelsAnimationBuilderComponent, engineComponent)
        {
            _multiEngineReelEngineComponent = multiEngineReelEngineComponent;
            _animationPlayer = animationPlayerComponent.AnimationPlayer;
        }

        protected override AbstractIntervalAction OnRestoreFreeSpinsAfterRespins(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            // The big icon is built from a copy of the component's CurrentResponse view reels.
            // Passing false keeps the icon that sits in the first cell of the first big-icon reel
            // instead of picking a random one.
            return new ParallelInterval(base.OnRestoreFreeSpinsAfterRespins(currentResponse, previousResponse), 
                new CreateBigIconOnViewReelCommand(
                        ReelsProbe.CopyReels(CurrentResponse.ViewReels), 
                        _multiEngineReelEngineComponent.ReelEngines[0],
                        CashSlotsBigIconsContext,
                        false)
                    .GetCommandResult());
        }

        protected override AbstractIntervalAction BuildInitToRespinsRecoveryAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            IActionBuilder actionBuilder = ParallelActionBuilder.CreateActionBuilder();
            actionBuilder.Add(base.BuildInitToRespinsRecoveryAnimation(currentResponse, previousResponse));
            // The event is added only when the current spin was a free spin. It runs in parallel
            // with the base recovery, not after it.
            actionBuilder.AddIf(currentResponse.Spin.WasFreeSpin, new DispatchEventAction(
                GameEnvironment.SlotEventDispatcher,
                new SimpleEventWithId("StartFreeSpinAfterClosedWelcomePopup")));

            return actionBuilder.Build();
        }

        protected override AbstractIntervalAction BuildStopToBeginRespinsAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            IActionBuilder actionBuilder = CompositeActionBuilder.CreateSeriesActionBuilder(FeaturesEventDto);
            // Because the builder is a series, the base respin animation starts only after the
            // jackpot indication channel has stopped. Without the feature, the base animation
            // plays directly.
            actionBuilder.AddIf(FeaturesEventDto.IsFeatureAvailable("JackpotIndication"), 
                new WaitForChannelStopAction("JackpotIndicationChannel", _animationPlayer));

            actionBuilder.Add(base.BuildStopToBeginRespinsAnimation(currentResponse, previousResponse));
            return actionBuilder.Build();
        }
    }
}
