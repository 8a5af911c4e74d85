using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.RespinsSlot.Transitions;

namespace BRITEVEX.Machines.Slots.RespinsSlot
{
    internal class RespinsGameStateMachine<TResponse> : GameStateMachine<TResponse> where TResponse : SpinResponseEx
    {
        public ResponseState<TResponse> BeginRespins { get; private set; }
        public ResponseState<TResponse> Respins { get; private set; }
        public ResponseState<TResponse> EndOfRespins { get; private set; }
        public ResponseState<TResponse> RespinsRecovery { get; private set; }
        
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

        protected override void CreateStates()
        {
            base.CreateStates();
            BeginRespins = CreateState("BeginRespins");
            Respins = CreateState("Respins");
            EndOfRespins = CreateState("EndOfRespins");
            RespinsRecovery = CreateState("RespinsRecovery");
        }

        protected override void CreateTransitions()
        {
            base.CreateTransitions();

            MakeRequestToStopBeginRespins = new MakeRequestToStopBeginRespins<TResponse>(Stop, ResponseHolder);
            MakeRequest.AddTransition(MakeRequestToStopBeginRespins);

            StopToBeginRespins = new StopToBeginRespins<TResponse>(BeginRespins, ResponseHolder);
            Stop.AddTransition(StopToBeginRespins);

            BeginRespinsToRespins = new BeginRespinsToRespins<TResponse>(Respins, ResponseHolder);
            BeginRespins.AddTransition(BeginRespinsToRespins);
            
            MakeRequestToStopRespins = new MakeRequestToStopRespins<TResponse>(Stop, ResponseHolder);
            MakeRequest.AddTransition(MakeRequestToStopRespins);

            StopToRespins = new StopToRespins<TResponse>(Respins, ResponseHolder);
            Stop.AddTransition(StopToRespins);

            RespinsToMakeRequest = new RespinsToMakeRequest(MakeRequest);
            Respins.AddTransition(RespinsToMakeRequest);

            MakeRequestToEndRespins = new MakeRequestToEndRespins<TResponse>(Stop, ResponseHolder);
            MakeRequest.AddTransition(MakeRequestToEndRespins);

            StopToEndRespins = new StopToEndRespins<TResponse>(EndOfRespins, ResponseHolder);
            Stop.AddTransition(StopToEndRespins);

            EndRespinsToIdle = new EndRespinsToIdle<TResponse>(Idle, ResponseHolder);
            EndOfRespins.AddTransition(EndRespinsToIdle);

            EndRespinsToFreeSpin = new EndRespinsToFreeSpin<TResponse>(FreeSpin, ResponseHolder);
            EndOfRespins.AddTransition(EndRespinsToFreeSpin);
            
            EndRespinsToGiftSpin = new EndRespinsToGiftSpin<TResponse>(GiftSpin, ResponseHolder);
            EndOfRespins.AddTransition(EndRespinsToGiftSpin);

            EndRespinsToEndFreeSpin = new EndRespinsToEndFreeSpin<TResponse>(EndOfFreeSpins, ResponseHolder);
            EndOfRespins.AddTransition(EndRespinsToEndFreeSpin);

            InitToRespinsRecovery = new InitToRespinsRecovery<TResponse>(RespinsRecovery, ResponseHolder);
            InitGame.AddTransition(InitToRespinsRecovery);

            FreeSpinRecoveryToRespinsRecovery = new FreeSpinRecoveryToRespinsRecovery<TResponse>(RespinsRecovery, ResponseHolder);
            FreeSpinRecovery.AddTransition(FreeSpinRecoveryToRespinsRecovery);

            GiftSpinRecoveryToRespinsRecovery = new GiftSpinRecoveryToRespinsRecovery<TResponse>(RespinsRecovery, ResponseHolder);
            GiftSpinRecovery.AddTransition(GiftSpinRecoveryToRespinsRecovery);

            EndFreeSpinToRespinRecovery = new EndFreeSpinToRespinRecovery<TResponse>(RespinsRecovery, ResponseHolder);
            EndOfFreeSpins.AddTransition(EndFreeSpinToRespinRecovery);

            RespinsRecoveryToRespin = new RespinsRecoveryToRespin<TResponse>(Respins, ResponseHolder);
            RespinsRecovery.AddTransition(RespinsRecoveryToRespin);
        }
    }
}
