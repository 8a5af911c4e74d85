/*
 * Base class that hooks per-game respin animations into the respin state machine. OnInitialize
 * reads the builder once and registers lazy factories on each respin transition, so each animation
 * is built from the current response only when its transition runs. The previous response is
 * passed to the factories but ignored. Derived classes supply seven abstract builders: one serves
 * two transitions, and another serves four recovery transitions. It also reuses the regular idle
 * animation and makes three respin states resume on entry.
 */
using Evtero.Actions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.RespinsSlot.Transitions;

namespace BRITEVEX.Machines.Slots.RespinsSlot
{
    internal abstract class RespinsAnimationComponent : SlotComponentBase
    {
        protected readonly RespinsAnimationBuilderComponent AnimationBuilderComponent;

        protected RespinsAnimationComponent(RespinsAnimationBuilderComponent animationBuilderComponent)
        {
            AnimationBuilderComponent = animationBuilderComponent;
        }

        protected override void OnInitialize()
        {
            var builder = AnimationBuilderComponent.RespinsAnimationBuilder;
            // The cast requires the environment's state machine to be a RespinsGameStateMachine
            // over SpinResponseEx; any other type throws InvalidCastException.
            var stateMachine = (RespinsGameStateMachine<SpinResponseEx>) GameEnvironment.GameStateMachine;

            // Each lambda captures builder, so the override runs when the transition does, with
            // that transition's response, not once here.
            stateMachine.MakeRequestToStopBeginRespins.SetLazyAnimation(
                (current, previous) => MakeRequestToStopBeginRespinsAnimation(current, builder));
            stateMachine.StopToBeginRespins.SetLazyAnimation(
                (current, previous) => StopToBeginRespinsAnimation(current, builder));
            stateMachine.MakeRequestToStopRespins.SetLazyAnimation(
                (current, previous) => MakeRequestToStopRespinsAnimation(current, builder));
            stateMachine.StopToRespins.SetLazyAnimation(
                (current, previous) => StopToRespinsAnimation(current, builder));
            stateMachine.RespinsToMakeRequest.SetLazyAnimation(() => RespinsToMakeRequestAnimation(builder));
            // Entering the end of respins uses the same reel-stop animation as an ordinary respin.
            stateMachine.MakeRequestToEndRespins.SetLazyAnimation(
                (current, previous) => MakeRequestToStopRespinsAnimation(current, builder));
            stateMachine.StopToEndRespins.SetLazyAnimation(
                (current, previous) => StopToEndRespinsAnimation(current, builder));
            // The four recovery entry points (init, free spins, gift spins and end of free spins)
            // share one recovery animation.
            stateMachine.InitToRespinsRecovery.SetLazyAnimation(
                (current, previous) => RespinsRecoveryAnimation(current, builder));
            stateMachine.FreeSpinRecoveryToRespinsRecovery.SetLazyAnimation(
                (current, previous) => RespinsRecoveryAnimation(current, builder));
            stateMachine.GiftSpinRecoveryToRespinsRecovery.SetLazyAnimation(
                (current, previous) => RespinsRecoveryAnimation(current, builder));
            stateMachine.EndFreeSpinToRespinRecovery.SetLazyAnimation(
                (current, previous) => RespinsRecoveryAnimation(current, builder));

            // The regular animation is read once here, so a later reassignment of
            // RegularSpinToIdle.Animation is not picked up.
            stateMachine.EndRespinsToIdle.Animation = stateMachine.RegularSpinToIdle.Animation;
            // Entering each of these three states resumes the state machine at once instead of
            // running an animation.
            stateMachine.BeginRespins.EnterAction = new FuncAction(stateMachine.Resume);
            stateMachine.EndOfRespins.EnterAction = new FuncAction(stateMachine.Resume);
            stateMachine.RespinsRecovery.EnterAction = new FuncAction(stateMachine.Resume);
        }

        /// <summary>
        /// Serves every recovery transition; implementations receive only the current response.
        /// </summary>
        protected abstract AbstractIntervalAction RespinsRecoveryAnimation(SpinResponseEx current,
            IRespinsAnimationBuilder builder);

        protected abstract AbstractIntervalAction RespinsToMakeRequestAnimation(IRespinsAnimationBuilder builder);
        protected abstract AbstractIntervalAction MakeRequestToStopBeginRespinsAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder);
        protected abstract AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder);
        /// <summary>
        /// Also drives MakeRequestToEndRespins, so an implementation must suit both a continuing
        /// and a final respin.
        /// </summary>
        protected abstract AbstractIntervalAction MakeRequestToStopRespinsAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder);
        protected abstract AbstractIntervalAction StopToRespinsAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder);
        protected abstract AbstractIntervalAction StopToEndRespinsAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder);
    }
}
