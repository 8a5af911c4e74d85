/*
 * Respin animation component for cash slots. It keeps the multi-reel engine event system component
 * and, on initialize, registers a lazy animation for the EndRespinsToFreeSpin transition. The
 * animation it supplies dispatches a simple event with id PlayFreeSpinBackgroundSoundEvent through
 * the slot event dispatcher.
 */
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes;
using BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.AnimationComponents
{
    public class CashSlotRespinAnimationComponent : DataDrivenRespinAnimationComponentBase
    {
        /// <summary>
        /// Stored for subclasses; this class does not read it.
        /// </summary>
        protected readonly MultiIndependentReelEngineEventSystemComponent EngineEventSystemComponent;

        public CashSlotRespinAnimationComponent(
            MachinesEventAggregator machinesEventAggregator,
            ReelsAnimationBuilderComponent reelsAnimationBuilderComponent,
            MultiIndependentReelEngineEventSystemComponent engineComponent)
            : base(machinesEventAggregator, reelsAnimationBuilderComponent)
        {
            EngineEventSystemComponent = engineComponent;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The cast requires the game state machine to be an ExtendedRespinGameStateMachine of
            // SpinResponseEx. Any other type throws InvalidCastException here.
            var stateMachine = (ExtendedRespinGameStateMachine<SpinResponseEx>)GameEnvironment.GameStateMachine;
            stateMachine.EndRespinsToFreeSpin.SetLazyAnimation(OnRestoreFreeSpinsAfterRespins);
        }

        /// <summary>
        /// Virtual, so a subclass can return a different action. Both responses are passed in, but
        /// this body uses neither.
        /// </summary>
        protected virtual AbstractIntervalAction OnRestoreFreeSpinsAfterRespins(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            return new DispatchEventAction(
                GameEnvironment.SlotEventDispatcher,
                new SimpleEventWithId("PlayFreeSpinBackgroundSoundEvent"));
        }
    }
}
