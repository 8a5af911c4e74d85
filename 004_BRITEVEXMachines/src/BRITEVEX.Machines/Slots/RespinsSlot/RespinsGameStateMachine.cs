/*
 * Extends the base slot state machine with a respins loop: four extra states and the transitions
 * that enter, repeat, leave and recover it. A spin request leaves MakeRequest for Stop through one
 * of three transitions, and Stop then branches to BeginRespins, Respins or EndOfRespins.
 * BeginRespins leads to Respins, which returns to MakeRequest for the next respin. EndOfRespins
 * exits to Idle, FreeSpin, GiftSpin or EndOfFreeSpins. InitGame, FreeSpinRecovery,
 * GiftSpinRecovery and EndOfFreeSpins can each reach RespinsRecovery, which resumes in Respins.
 */
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.RespinsSlot.Transitions;

namespace BRITEVEX.Machines.Slots.RespinsSlot
{
    /// <summary>
    /// Generic over the response so a derived game can use a subtype of SpinResponseEx; the
    /// component in this document instantiates it with SpinResponseEx itself.
    /// </summary>
    public class RespinsGameStateMachine<TResponse> : GameStateMachine<TResponse> where TResponse : SpinResponseEx
    {
        /// <summary>
        /// The four respins states are assigned only in CreateStates, so they are null until it has
        /// run.
        /// </summary>
        public ResponseState<TResponse> BeginRespins { get; private set; }
        public ResponseState<TResponse> Respins { get; private set; }
        public ResponseState<TResponse> EndOfRespins { get; private set; }
        public ResponseState<TResponse> RespinsRecovery { get; private set; }
        
        /// <summary>
        /// Each transition is assigned once in CreateTransitions and is null before that.
        /// </summary>
        public MakeRequestToStopBeginRespins<TResponse> MakeRequestToStopBeginRespins { get; private set; }
        public StopToBeginRespins<TResponse> StopToBeginRespins { get; private set; }
        public BeginRespinsToRespins<TResponse> BeginRespinsToRespins { get; private set; }
        public MakeRequestToStopRespins<TResponse> MakeRequestToStopRespins { get; private set; }
        public StopToRespins<TResponse> StopToRespins { get; private set; }
        public RespinsToMakeRequest RespinsToMakeRequest { get; private set; }
        public MakeRequestToEndRespins<TResponse> MakeRequestToEndRespins { get; private set; }
        public StopToEndRespins<TResponse> StopToEndRespins { get; private set; }
        public EndRespinsToIdle<TResponse> EndRespinsToIdle { get; private set; }
        public EndRespinsToFreeSpin<TResponse> EndRespinsToFreeSpin { get; private set; }
        public EndRespinsToGiftSpin<TResponse> EndRespinsToGiftSpin { get; private set; }
        public EndRespinsToEndFreeSpin<TResponse> EndRespinsToEndFreeSpin { get; private set; }
        public InitToRespinsRecovery<TResponse> InitToRespinsRecovery { get; private set; }
        public FreeSpinRecoveryToRespinsRecovery<TResponse> FreeSpinRecoveryToRespinsRecovery { get; private set; }
        public GiftSpinRecoveryToRespinsRecovery<TResponse> GiftSpinRecoveryToRespinsRecovery { get; private set; }
        public EndFreeSpinToRespinRecovery<TResponse> EndFreeSpinToRespinRecovery { get; private set; }
        public RespinsRecoveryToRespin<TResponse> RespinsRecoveryToRespin { get; private set; }

        public RespinsGameStateMachine(Game game, IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor)
            : base(game, pulse, spinRequestor)
        {
        }

        /// <summary>
        /// The base is called first so the standard states exist before the respins states are
        /// added. CreateTransitions attaches transitions to and from both sets, so every state must
        /// exist before it runs.
        /// </summary>
        protected override void CreateStates()
        {
            base.CreateStates();
            BeginRespins = CreateState("BeginRespins");
            Respins = CreateState("Respins");
            EndOfRespins = CreateState("EndOfRespins");
            RespinsRecovery = CreateState("RespinsRecovery");
        }

        /// <summary>
        /// The base transitions are registered before the respins ones. Each new transition
        /// receives its target state and is added to the state whose AddTransition is called. In
        /// this way MakeRequest gains three exits to Stop, and Stop gains three exits into the
        /// respins states.
        /// </summary>
        protected override void CreateTransitions()
        {
            base.CreateTransitions();

            MakeRequestToStopBeginRespins = CreateMakeRequestToStopBeginRespins();
            MakeRequest.AddTransition(MakeRequestToStopBeginRespins);

            StopToBeginRespins = CreateStopToBeginRespins();
            Stop.AddTransition(StopToBeginRespins);

            BeginRespinsToRespins = CreateBeginRespinsToRespins();
            BeginRespins.AddTransition(BeginRespinsToRespins);
            
            MakeRequestToStopRespins = CreateMakeRequestToStopRespins();
            MakeRequest.AddTransition(MakeRequestToStopRespins);

            StopToRespins = CreateStopToRespins();
            Stop.AddTransition(StopToRespins);

            // This transition gets only its target and no ResponseHolder. Like the four
            // EndOfRespins exits, it is constructed directly rather than through a virtual
            // factory, so overriding cannot replace it.
            RespinsToMakeRequest = new RespinsToMakeRequest(MakeRequest);
            Respins.AddTransition(RespinsToMakeRequest);

            MakeRequestToEndRespins = CreateMakeRequestToEndRespins();
            MakeRequest.AddTransition(MakeRequestToEndRespins);

            StopToEndRespins = CreateStopToEndRespins();
            Stop.AddTransition(StopToEndRespins);

            // All four exits from EndOfRespins share the same ResponseHolder and each targets a
            // different base state.
            EndRespinsToIdle = new EndRespinsToIdle<TResponse>(Idle, ResponseHolder);
            EndOfRespins.AddTransition(EndRespinsToIdle);

            EndRespinsToFreeSpin = new EndRespinsToFreeSpin<TResponse>(FreeSpin, ResponseHolder);
            EndOfRespins.AddTransition(EndRespinsToFreeSpin);
            
            EndRespinsToGiftSpin = new EndRespinsToGiftSpin<TResponse>(GiftSpin, ResponseHolder);
            EndOfRespins.AddTransition(EndRespinsToGiftSpin);

            EndRespinsToEndFreeSpin = new EndRespinsToEndFreeSpin<TResponse>(EndOfFreeSpins, ResponseHolder);
            EndOfRespins.AddTransition(EndRespinsToEndFreeSpin);

            // Starting the game, or recovering into free spins, gift spins or the end of free
            // spins, can each lead into RespinsRecovery, which itself leads only to Respins.
            InitToRespinsRecovery = CreateInitToRespinsRecovery();
            InitGame.AddTransition(InitToRespinsRecovery);

            FreeSpinRecoveryToRespinsRecovery = CreateFreeSpinRecoveryToRespinsRecovery();
            FreeSpinRecovery.AddTransition(FreeSpinRecoveryToRespinsRecovery);

            GiftSpinRecoveryToRespinsRecovery = CreateGiftSpinRecoveryToRespinsRecovery();
            GiftSpinRecovery.AddTransition(GiftSpinRecoveryToRespinsRecovery);

            EndFreeSpinToRespinRecovery = CreateEndFreeSpinToRespinRecovery();
            EndOfFreeSpins.AddTransition(EndFreeSpinToRespinRecovery);

            RespinsRecoveryToRespin = CreateRespinsRecoveryToRespin();
            RespinsRecovery.AddTransition(RespinsRecoveryToRespin);
        }

        /// <summary>
        /// The factories are protected virtual, so a derived machine can override one to return a
        /// subclass. Each factory reads a state property such as Stop or BeginRespins, so it must
        /// run after CreateStates.
        /// </summary>
        protected virtual MakeRequestToStopBeginRespins<TResponse> CreateMakeRequestToStopBeginRespins()
        {
            return new MakeRequestToStopBeginRespins<TResponse>(Stop, ResponseHolder);
        }

        protected virtual StopToBeginRespins<TResponse> CreateStopToBeginRespins()
        {
            return new StopToBeginRespins<TResponse>(BeginRespins, ResponseHolder);
        }

        protected virtual BeginRespinsToRespins<TResponse> CreateBeginRespinsToRespins()
        {
            return new BeginRespinsToRespins<TResponse>(Respins, ResponseHolder);
        }

        protected virtual MakeRequestToStopRespins<TResponse> CreateMakeRequestToStopRespins()
        {
            return new MakeRequestToStopRespins<TResponse>(Stop, ResponseHolder);
        }

        protected virtual StopToRespins<TResponse> CreateStopToRespins()
        {
            return new StopToRespins<TResponse>(Respins, ResponseHolder);
        }

        protected virtual MakeRequestToEndRespins<TResponse> CreateMakeRequestToEndRespins()
        {
            return new MakeRequestToEndRespins<TResponse>(Stop, ResponseHolder);
        }

        protected virtual StopToEndRespins<TResponse> CreateStopToEndRespins()
        {
            return new StopToEndRespins<TResponse>(EndOfRespins, ResponseHolder);
        }

        protected virtual InitToRespinsRecovery<TResponse> CreateInitToRespinsRecovery()
        {
            return new InitToRespinsRecovery<TResponse>(RespinsRecovery, ResponseHolder);
        }

        protected virtual FreeSpinRecoveryToRespinsRecovery<TResponse> CreateFreeSpinRecoveryToRespinsRecovery()
        {
            return new FreeSpinRecoveryToRespinsRecovery<TResponse>(RespinsRecovery, ResponseHolder);
        }

        protected virtual GiftSpinRecoveryToRespinsRecovery<TResponse> CreateGiftSpinRecoveryToRespinsRecovery()
        {
            return new GiftSpinRecoveryToRespinsRecovery<TResponse>(RespinsRecovery, ResponseHolder);
        }

        protected virtual EndFreeSpinToRespinRecovery<TResponse> CreateEndFreeSpinToRespinRecovery()
        {
            return new EndFreeSpinToRespinRecovery<TResponse>(RespinsRecovery, ResponseHolder);
        }

        protected virtual RespinsRecoveryToRespin<TResponse> CreateRespinsRecoveryToRespin()
        {
            return new RespinsRecoveryToRespin<TResponse>(Respins, ResponseHolder);
        }
    }
}
