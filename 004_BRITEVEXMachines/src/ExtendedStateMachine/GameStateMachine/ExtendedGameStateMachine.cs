/*
 * Specializes the reel engine's game state machine so that every transition built by the overrides
 * below decides using pending features reported by one feature-availability provider. The
 * constructor puts that provider into a shared holder. Each override then hands the same holder,
 * the base ResponseHolder and a base-class target state to a Managed transition. Each transition
 * reads the provider through the holder whenever it tests a response event. The SpinResponseEx
 * constraint is required because several Managed transitions demand it of their type argument.
 */
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Transitions;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine
{
    public class ExtendedGameStateMachine<TResponse> : global::ReelsEngine.BaseGame.StateMachine.GameStateMachine<TResponse>
        where TResponse : SpinResponseEx
    {
        /// <summary>
        /// A single holder is shared by reference across all transitions built below. It is created
        /// in a field initializer, which C# runs before the base constructor, so it already exists
        /// if the base constructor calls these factory methods. The provider inside it is assigned
        /// only afterward, in the constructor body.
        /// </summary>
        protected readonly FeatureAvailabilityByIdProviderHolder FeatureAvailabilityByIdProviderHolder =
            new FeatureAvailabilityByIdProviderHolder();

        public ExtendedGameStateMachine(Game game, IFramePulse pulse,
            ISpinRequestor<TResponse> spinRequestor, IFeatureAvailabilityByIdProvider featureAvailabilityByIdProvider)
            : base(game, pulse, spinRequestor)
        {
            // This runs after base(...) returns. Transitions look the provider up through the
            // holder on every test, so they use this value even if they were built before this
            // line ran.
            FeatureAvailabilityByIdProviderHolder.FeatureAvailabilityByIdProvider = featureAvailabilityByIdProvider;
        }

        protected override BonusRecoveryToInit<TResponse> CreateBonusRecoveryToInitTransition()
        {
            // This test and the one in the next override are negations of the same
            // HasNextFeature(BonusManagerId) query, so for a given answer exactly one of Init or
            // Bonus passes.
            return new ManagedBonusRecoveryToInitTransition<TResponse>(InitGame, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override BonusRecoveryToBonus<TResponse> CreateBonusRecoveryToBonusTransition()
        {
            return new ManagedBonusRecoveryToBonusTransition<TResponse>(Bonus, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override BonusToEndFreeSpin<TResponse> CreateBonusToEndFreeSpinTransition()
        {
            return new ManagedBonusToEndFreeSpinTransition<TResponse>(EndOfFreeSpins, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override BonusToIdle<TResponse> CreateBonusToIdleTransition()
        {
            return new ManagedBonusToIdleTransition<TResponse>(Idle, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override BonusToScatter<TResponse> CreateBonusToScatterTransition()
        {
            // Bonus goes to Scatter when a minigame id is pending. The EndFreeSpin and Idle
            // transitions above both require that id to be absent, so this one never passes
            // together with them.
            return new ManagedBonusToScatterTransition<TResponse>(Scatter, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override InitToBonusRecovery<TResponse> CreateInitToBonusRecoveryTransition()
        {
            return new ManagedInitToBonusRecoveryTransition<TResponse>(BonusRecovery, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override InitToFreeSpinRecovery<TResponse> CreateInitToFreeSpinRecoveryTransition()
        {
            // From Init, the Idle and FreeSpinRecovery tests both require that neither id is
            // pending. BonusRecovery and Scatter each test only one id, so with both ids pending,
            // both of those pass.
            return new ManagedInitToFreeSpinRecoveryTransition<TResponse>(FreeSpinRecovery, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override InitToIdle<TResponse> CreateInitToIdleTransition()
        {
            return new ManagedInitToIdleTransition<TResponse>(Idle, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override InitToScatter<TResponse> CreateInitToScatterTransition()
        {
            return new ManagedInitToScatterTransition<TResponse>(Scatter, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override ScatterToBonus<TResponse> CreateScatterToBonusTransition()
        {
            return new ManagedScatterToBonusTransition<TResponse>(Bonus, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override ScatterToBeginFreeSpin<TResponse> CreateScatterToBeginFreeSpinTransition()
        {
            return new ManagedScatterToBeginFreeSpinTransition<TResponse>(BeginFreeSpins, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override ScatterToFreeSpin<TResponse> CreateScatterToFreeSpinTransition()
        {
            return new ManagedScatterToFreeSpinTransition<TResponse>(FreeSpin, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override ScatterToEndFreespin<TResponse> CreateScatterToEndFreespinTransition()
        {
            return new ManagedScatterToEndFreespinTransition<TResponse>(EndOfFreeSpins, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override StopToScatter<TResponse> CreateStopToScatterTransition()
        {
            // Stop transitions split the same way: Scatter needs a minigame id and Bonus needs a
            // bonus id. BeginFreeSpin and EndFreeSpin need neither, so those two never pass
            // alongside Scatter or Bonus.
            return new ManagedStopToScatterTransition<TResponse>(Scatter, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override StopToBeginFreeSpin<TResponse> CreateStopToBeginFreeSpinTransition()
        {
            return new ManagedStopToBeginFreeSpinTransition<TResponse>(BeginFreeSpins, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override StopToBonus<TResponse> CreateStopToBonusTransition()
        {
            return new ManagedStopToBonusTransition<TResponse>(Bonus, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override StopToEndFreeSpin<TResponse> CreateStopToEndFreeSpinTransition()
        {
            return new ManagedStopToEndFreeSpinTransition<TResponse>(EndOfFreeSpins, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected override EndFreeSpinToIdle<TResponse> CreateEndFreeSpinToIdleTransition()
        {
            // Free spins end to Idle only when neither id is pending. This test reads no spin
            // flags.
            return new ManagedEndFreeSpinToIdleTransition<TResponse>(Idle, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }
    }
}
