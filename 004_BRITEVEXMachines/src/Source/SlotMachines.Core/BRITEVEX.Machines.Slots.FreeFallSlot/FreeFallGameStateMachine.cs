/*
 * Extends the base slot state machine with a Respin request state and a RespinRecovery state.
 * Regular, free and gift spins with win lines enter Respin, and so does Bonus through
 * BonusToRespin. From Respin the machine returns to the matching spin type or goes to Stop. Game
 * init, free-spin recovery and gift-spin recovery can enter RespinRecovery, which continues to
 * Respin. Every added transition is exposed as a property so the animation and stop components can
 * attach or end its animation. The transitions target the two states made in CreateStates, so
 * those states must exist before CreateTransitions runs.
 */
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.FreeFallSlot.Transitions;

namespace BRITEVEX.Machines.Slots.FreeFallSlot
{
    internal class FreeFallGameStateMachine<TResponse> : GameStateMachine<TResponse>
        where TResponse : SpinResponseEx
    {
        public MakeRequest<TResponse> Respin { get; private set; }

        public ResponseState<TResponse> RespinRecovery { get; private set; }

        public RegularSpinToRespin<TResponse> RegularSpinToRespin { get; private set; }

        public RespinToRegularSpin<TResponse> RespinToRegularSpin { get; private set; }

        public FreeSpinToRespin<TResponse> FreeSpinToRespin { get; private set; }

        public RespinToFreeSpin<TResponse> RespinToFreeSpin { get; private set; }

        public GiftSpinToRespin<TResponse> GiftSpinToRespin { get; private set; }

        public RespinToGiftSpin<TResponse> RespinToGiftSpin { get; private set; }

        public RespinToStop<TResponse> RespinToStop { get; private set; }

        public RespinRecoveryToRespin<TResponse> RespinRecoveryToRespin { get; private set; }

        public InitToRespinRecovery<TResponse> InitToRespinRecovery { get; private set; }

        public FreespinRecoveryToRespinRecovery<TResponse> FreespinRecoveryToRespinRecovery { get; private set; }

        public GiftSpinRecoveryToRespinRecovery<TResponse> GiftSpinRecoveryToRespinRecovery { get; private set; }

        public StopToEndFreeSpinsWithoutCollapsing<TResponse> StopToEndFreeSpinsWithoutCollapsing { get; private set; }

        public BonusToRespin<TResponse> BonusToRespin { get; private set; }

        public FreeFallGameStateMachine(Game game, IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor)
            : base(game, pulse, spinRequestor)
        {

        }

        protected override void CreateStates()
        {
            base.CreateStates();

            // Respin is built from the same spin requestor and response holder as the base
            // machine, under the name Respin.
            Respin = new MakeRequest<TResponse>(Stm, SpinRequestor, ResponseHolder, "Respin");
            RespinRecovery = CreateState("RespinRecovery");
        }

        protected override void CreateTransitions()
        {
            base.CreateTransitions();
            // Detaches the base Stop-to-EndFreeSpin transition from its source. Leaving Stop for
            // the end of free spins is instead handled by StopToEndFreeSpinsWithoutCollapsing,
            // added below.
            StopToEndFreeSpin.SourceState = null;

            RegularSpinToRespin = new RegularSpinToRespin<TResponse>(Respin, ResponseHolder);
            RegularSpin.AddTransition(RegularSpinToRespin);

            RespinToRegularSpin = new RespinToRegularSpin<TResponse>(RegularSpin, ResponseHolder);
            // Respin gets four outgoing transitions. RespinToRegularSpin accepts every response,
            // while the free-spin, gift-spin and stop transitions added below accept narrower
            // cases.
            Respin.AddTransition(RespinToRegularSpin);

            FreeSpinToRespin = new FreeSpinToRespin<TResponse>(Respin, ResponseHolder);
            FreeSpin.AddTransition(FreeSpinToRespin);

            RespinToFreeSpin = new RespinToFreeSpin<TResponse>(FreeSpin, ResponseHolder);
            Respin.AddTransition(RespinToFreeSpin);

            GiftSpinToRespin = new GiftSpinToRespin<TResponse>(Respin, ResponseHolder);
            GiftSpin.AddTransition(GiftSpinToRespin);

            RespinToGiftSpin = new RespinToGiftSpin<TResponse>(GiftSpin, ResponseHolder);
            Respin.AddTransition(RespinToGiftSpin);

            RespinToStop = new RespinToStop<TResponse>(Stop, ResponseHolder);
            Respin.AddTransition(RespinToStop);

            RespinRecoveryToRespin = new RespinRecoveryToRespin<TResponse>(Respin, ResponseHolder);
            RespinRecovery.AddTransition(RespinRecoveryToRespin);

            InitToRespinRecovery = new InitToRespinRecovery<TResponse>(RespinRecovery, ResponseHolder);
            // Init enters RespinRecovery only for a collapsing response that has no free spins and
            // no bonus.
            InitGame.AddTransition(InitToRespinRecovery);

            FreespinRecoveryToRespinRecovery = new FreespinRecoveryToRespinRecovery<TResponse>(RespinRecovery, ResponseHolder);
            FreeSpinRecovery.AddTransition(FreespinRecoveryToRespinRecovery);

            GiftSpinRecoveryToRespinRecovery = new GiftSpinRecoveryToRespinRecovery<TResponse>(RespinRecovery, ResponseHolder);
            GiftSpinRecovery.AddTransition(GiftSpinRecoveryToRespinRecovery);

            StopToEndFreeSpinsWithoutCollapsing = new StopToEndFreeSpinsWithoutCollapsing<TResponse>(EndOfFreeSpins, ResponseHolder);
            // Stop leads to EndOfFreeSpins only for a non-bonus, non-scatter, non-collapsing
            // response that closes a free-spin run.
            Stop.AddTransition(StopToEndFreeSpinsWithoutCollapsing);

            BonusToRespin = new BonusToRespin<TResponse>(Respin, ResponseHolder);
            Bonus.AddTransition(BonusToRespin);
        }
    }
}
