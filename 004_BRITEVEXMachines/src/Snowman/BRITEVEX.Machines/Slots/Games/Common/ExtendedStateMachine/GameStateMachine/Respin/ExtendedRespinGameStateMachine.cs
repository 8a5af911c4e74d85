/*
 * Adds a respin feature on top of the base game state machine: four extra states, plus the
 * transitions that route spin responses into, around and out of them. CreateStates first builds
 * the base states and then the respin ones. CreateTransitions first runs the base wiring, then
 * attaches respin transitions both to base states (MakeRequest, Stop, InitGame, FreeSpinRecovery,
 * EndOfFreeSpins, Scatter) and to the new states. Every transition comes from a protected virtual
 * factory, so a subclass can swap one condition without rewiring the graph. All but
 * RespinsToMakeRequest share the machine's ResponseHolder, and the feature-aware ones also share
 * FeatureAvailabilityByIdProviderHolder.
 */
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin.Transitions;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin
{
    public class ExtendedRespinGameStateMachine<TResponse> :
        ExtendedGameStateMachine<TResponse>
        where TResponse : SpinResponseEx
    {
        /// <summary>
        /// Entry state of a respin round. It is reached from Stop via StopToBeginRespins or from
        /// Scatter via ScatterToBeginRespins, and in this class its one outgoing transition leads
        /// to Respins.
        /// </summary>
        public ResponseState<TResponse> BeginRespins { get; private set; }

        /// <summary>
        /// Этот стейт может быть активен только после запроса к серверу.
        /// Он сработает только в случае, если сервер вернул спин аттрибут RESPIN = 1
        /// </summary>
        public ResponseState<TResponse> Respins { get; private set; }
        /// <summary>
        /// Closing state of a respin round, entered from Stop via StopToEndRespins. Its five
        /// outgoing transitions lead to Idle, FreeSpin, EndOfFreeSpins, Scatter or BeginFreeSpins,
        /// chosen by response flags and pending features.
        /// </summary>
        public ResponseState<TResponse> EndOfRespins { get; private set; }

        /// <summary>
        /// Reached from InitGame, FreeSpinRecovery and EndOfFreeSpins when the response says the
        /// next spin is a respin. It forwards to Respins, so play resumes in the respin loop
        /// without passing through BeginRespins.
        /// </summary>
        public ResponseState<TResponse> RespinsRecovery { get; private set; }

        /// <summary>
        /// Entry path: MakeRequest goes to Stopping, Stop goes to BeginRespins, then BeginRespins
        /// goes to Respins.
        /// </summary>
        public MakeRequestToStopBeginRespins<TResponse> MakeRequestToStopBeginRespins { get; private set; }
        public StopToBeginRespins<TResponse> StopToBeginRespins { get; private set; }
        public BeginRespinsToRespins<TResponse> BeginRespinsToRespins { get; private set; }

        /// <summary>
        /// Loop path: a request goes to Stopping, Stop returns to Respins, and Respins hands
        /// control to the base BeginMakeRequest state, closing the loop.
        /// </summary>
        public MakeRequestToStopRespins<TResponse> MakeRequestToStopRespins { get; private set; }
        public StopToRespins<TResponse> StopToRespins { get; private set; }
        public RespinsToMakeRequest RespinsToMakeRequest { get; private set; }

        /// <summary>
        /// Exit path: MakeRequestToEndRespins accepts a last-respin response, StopToEndRespins
        /// enters EndOfRespins, and the EndRespinsTo* transitions pick the next state.
        /// </summary>
        public MakeRequestToEndRespins<TResponse> MakeRequestToEndRespins { get; private set; }
        public StopToEndRespins<TResponse> StopToEndRespins { get; private set; }
        public EndRespinsToIdle<TResponse> EndRespinsToIdle { get; private set; }
        public EndRespinsToFreeSpin<TResponse> EndRespinsToFreeSpin { get; private set; }
        public EndRespinsToEndFreeSpin<TResponse> EndRespinsToEndFreeSpin { get; private set; }
        public EndRespinsToScatter<TResponse> EndRespinsToScatter { get; private set; }

        /// <summary>
        /// Each of these three recovery entries tests only NextSpinWillBeRespin; they differ only
        /// in their source state.
        /// </summary>
        public InitToRespinsRecovery<TResponse> InitToRespinsRecovery { get; private set; }
        public FreeSpinRecoveryToRespinsRecovery<TResponse> FreeSpinRecoveryToRespinsRecovery { get; private set; }
        public EndFreeSpinToRespinRecovery<TResponse> EndFreeSpinToRespinRecovery { get; private set; }
        public RespinsRecoveryToRespin<TResponse> RespinsRecoveryToRespin { get; private set; }

        /// <summary>
        /// Unlike the other transition properties, this setter is protected. A subclass may
        /// reassign the property, but the instance already passed to EndOfRespins.AddTransition
        /// stays attached.
        /// </summary>
        public FeatureEndOfRespinsToBeginFreeSpin<TResponse> EndOfRespinsToBeginFreeSpin { get; protected set; }

        public FeatureScatterToBeginRespins<TResponse> ScatterToBeginRespins { get; private set; }

        /// <inheritdoc />
        public ExtendedRespinGameStateMachine(Evtero.Game game, Evtero.IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor,
            IFeatureAvailabilityByIdProvider featureAvailabilityByIdProvider) : base(game, pulse, spinRequestor, featureAvailabilityByIdProvider)
        {
        }

        /// <summary>
        /// The respin states must exist before CreateTransitions runs, because the factories below
        /// pass these properties as transition targets; called later, they would hand out null
        /// targets.
        /// </summary>
        protected override void CreateStates()
        {
            base.CreateStates();

            BeginRespins = CreateState<ResponseState<TResponse>>("BeginRespins");
            Respins = CreateState<ResponseState<TResponse>>("Respins");
            EndOfRespins = CreateState<ResponseState<TResponse>>("EndOfRespins");

            RespinsRecovery = CreateState<ResponseState<TResponse>>("RespinsRecovery");
        }

        /// <summary>
        /// Runs the base wiring first, so the base states referenced below (MakeRequest, Stop,
        /// InitGame, FreeSpinRecovery, EndOfFreeSpins, Scatter) carry their own transitions before
        /// the respin ones are added.
        /// </summary>
        protected override void CreateTransitions()
        {
            base.CreateTransitions();

            /* BeginRespins flow
            ------------------------------------------------------------------------------------------------------------*/
            MakeRequestToStopBeginRespins = CreateMakeRequestToStopBeginRespins();
            // MakeRequest.[MakeRequestToStopBeginRespins] -> Stopping
            MakeRequest.AddTransition(MakeRequestToStopBeginRespins);

            StopToBeginRespins = CreateStopToBeginRespins();
            // Stop.[StopToBeginRespins] -> BeginRespins
            Stop.AddTransition(StopToBeginRespins);

            BeginRespinsToRespins = CreateBeginRespinsToRespins();
            // BeginRespins.[BeginRespinsToRespins] -> Respins
            BeginRespins.AddTransition(BeginRespinsToRespins);
            /*----------------------------------------------*/

            /* Respins flow
            -------------------------------------------------------------------------------------------------------------*/
            MakeRequestToStopRespins = CreateMakeRequestToStopRespins();
            // MakeRequest.[MakeRequestToStopRespins] -> Stopping
            MakeRequest.AddTransition(MakeRequestToStopRespins);

            StopToRespins = CreateStopToRespins();
            // Stop.[StopToRespins] -> Respins
            Stop.AddTransition(StopToRespins);

            RespinsToMakeRequest = CreateRespinsToMakeRequest();
            // Respins.[RespinsToMakeRequest] -> MakeRequest
            Respins.AddTransition(RespinsToMakeRequest);
            /*----------------------------------------------*/

            /* EndOfRespins flow
            ------------------------------------------------------------------------------------------------------------*/
            MakeRequestToEndRespins = CreateMakeRequestToEndRespins();
            // MakeRequest.[MakeRequestToEndRespins] -> Stopping
            MakeRequest.AddTransition(MakeRequestToEndRespins);

            StopToEndRespins = CreateStopToEndRespins();
            // Stop.[StopToEndRespins] -> EndOfRespins
            Stop.AddTransition(StopToEndRespins);

            // EndOfRespins receives its transitions in this order: Idle, FreeSpin, EndOfFreeSpins,
            // Scatter, then BeginFreeSpins further down. With no bonus and no minigame pending,
            // both the Idle and FreeSpin tests can pass; the choice between them rests with the
            // base state machine.
            EndRespinsToIdle = CreateEndRespinsToIdle();
            // EndOfRespins.[EndRespinsToIdle] -> Idle
            EndOfRespins.AddTransition(EndRespinsToIdle);

            EndRespinsToFreeSpin = CreateEndRespinsToFreeSpin();
            // EndOfRespins.[EndRespinsToFreeSpin] -> FreeSpin
            EndOfRespins.AddTransition(EndRespinsToFreeSpin);

            EndRespinsToEndFreeSpin = CreateEndRespinsToEndFreeSpin();
            // EndOfRespins.[EndRespinsToEndFreeSpin] -> EndOfFreeSpins
            EndOfRespins.AddTransition(EndRespinsToEndFreeSpin);

            // Scatter and Idle both require no pending bonus and split on the minigame flag, so
            // for one feature state at most one of the two accepts.
            EndRespinsToScatter = CreateEndRespinsToScatter();
            // EndOfRespins.[EndRespinsToScatter] -> Scatter
            EndOfRespins.AddTransition(EndRespinsToScatter);
            /*----------------------------------------------*/

            /* RespinsRecovery flow
            ------------------------------------------------------------------------------------------------------------*/
            InitToRespinsRecovery = CreateInitToRespinsRecovery();
            // InitGame.[InitToRespinsRecovery] -> RespinsRecovery
            InitGame.AddTransition(InitToRespinsRecovery);

            FreeSpinRecoveryToRespinsRecovery = CreateFreeSpinRecoveryToRespinsRecovery();
            // FreeSpinRecovery.[FreeSpinRecoveryToRespinsRecovery] -> RespinsRecovery
            FreeSpinRecovery.AddTransition(FreeSpinRecoveryToRespinsRecovery);

            EndFreeSpinToRespinRecovery = CreateEndFreeSpinToRespinRecovery();
            // EndOfFreeSpins.[EndFreeSpinToRespinRecovery] -> RespinsRecovery
            EndOfFreeSpins.AddTransition(EndFreeSpinToRespinRecovery);

            RespinsRecoveryToRespin = CreateRespinsRecoveryToRespin();
            // RespinsRecovery.[RespinsRecoveryToRespin] -> Respins
            RespinsRecovery.AddTransition(RespinsRecoveryToRespin);


            /*----------------------------------------------*/

            /*Other stuff
            ---------------------------------------------------------------------------------------------------------*/

            EndOfRespinsToBeginFreeSpin = CreateEndOfRespinsToBeginFreeSpin();
            // EndOfRespins.[EndOfRespinsToBeginFreeSpin] -> BeginFreeSpins
            EndOfRespins.AddTransition(EndOfRespinsToBeginFreeSpin);

            // Scatter is a base state. Going through BeginRespins gives a scatter-started round
            // the same entry step as a round reached from Stop.
            ScatterToBeginRespins = CreateScatterToBeginRespinsTransition();
            // Scatter.[ScatterToBeginRespins] -> BeginRespins
            Scatter.AddTransition(ScatterToBeginRespins);

            /*----------------------------------------------*/
        }

        /* BeginRespins factory methods
        ---------------------------------------------------------------------------------------------------------------*/
        protected virtual MakeRequestToStopBeginRespins<TResponse> CreateMakeRequestToStopBeginRespins()
        {
            // Same Stopping target as MakeRequestToStopRespins and MakeRequestToEndRespins; the
            // three differ only in the response test each class applies.
            return new MakeRequestToStopBeginRespins<TResponse>(Stopping, ResponseHolder);
        }

        protected virtual StopToBeginRespins<TResponse> CreateStopToBeginRespins()
        {
            return new StopToBeginRespins<TResponse>(BeginRespins, ResponseHolder);
        }

        protected virtual BeginRespinsToRespins<TResponse> CreateBeginRespinsToRespins()
        {
            return new BeginRespinsToRespins<TResponse>(Respins, ResponseHolder);
        }
        /*----------------------------------------------*/

        /* Respins factory methods
        ------------------------------------------------------------------------------------------------------------*/

        protected virtual MakeRequestToStopRespins<TResponse> CreateMakeRequestToStopRespins()
        {
            return new MakeRequestToStopRespins<TResponse>(Stopping, ResponseHolder);
        }

        protected virtual StopToRespins<TResponse> CreateStopToRespins()
        {
            return new StopToRespins<TResponse>(Respins, ResponseHolder);
        }

        protected virtual RespinsToMakeRequest CreateRespinsToMakeRequest()
        {
            // Targets BeginMakeRequest and, unlike every other transition built here, takes no
            // ResponseHolder.
            return new RespinsToMakeRequest(BeginMakeRequest);
        }
        /*----------------------------------------------*/

        /* EndOfRespins factory methods
        ------------------------------------------------------------------------------------------------------------*/
        protected virtual MakeRequestToEndRespins<TResponse> CreateMakeRequestToEndRespins()
        {
            return new MakeRequestToEndRespins<TResponse>(Stopping, ResponseHolder);
        }

        protected virtual StopToEndRespins<TResponse> CreateStopToEndRespins()
        {
            return new StopToEndRespins<TResponse>(EndOfRespins, ResponseHolder);
        }

        protected virtual EndRespinsToIdle<TResponse> CreateEndRespinsToIdle()
        {
            // Gets the feature holder because its test checks pending bonus and minigame features
            // rather than the response.
            return new EndRespinsToIdle<TResponse>(Idle, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected virtual EndRespinsToFreeSpin<TResponse> CreateEndRespinsToFreeSpin()
        {
            return new EndRespinsToFreeSpin<TResponse>(FreeSpin, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected virtual EndRespinsToScatter<TResponse> CreateEndRespinsToScatter()
        {
            return new EndRespinsToScatter<TResponse>(Scatter, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected virtual EndRespinsToEndFreeSpin<TResponse> CreateEndRespinsToEndFreeSpin()
        {
            // Needs no feature holder, because its test reads only WasFreeSpinsLastRound from the
            // response.
            return new EndRespinsToEndFreeSpin<TResponse>(EndOfFreeSpins, ResponseHolder);
        }
        /*----------------------------------------------*/

        /* RespinRecovery factory methods
        ---------------------------------------------------------------------------------------------------------------*/
        protected virtual InitToRespinsRecovery<TResponse> CreateInitToRespinsRecovery()
        {
            // All three recovery transitions share this RespinsRecovery target.
            return new InitToRespinsRecovery<TResponse>(RespinsRecovery, ResponseHolder);
        }

        protected virtual FreeSpinRecoveryToRespinsRecovery<TResponse> CreateFreeSpinRecoveryToRespinsRecovery()
        {
            return new FreeSpinRecoveryToRespinsRecovery<TResponse>(RespinsRecovery, ResponseHolder);
        }

        protected virtual EndFreeSpinToRespinRecovery<TResponse> CreateEndFreeSpinToRespinRecovery()
        {
            return new EndFreeSpinToRespinRecovery<TResponse>(RespinsRecovery, ResponseHolder);
        }

        protected virtual RespinsRecoveryToRespin<TResponse> CreateRespinsRecoveryToRespin()
        {
            return new RespinsRecoveryToRespin<TResponse>(Respins, ResponseHolder);
        }

        /*----------------------------------------------*/

        /* Factory methods
           ---------------------------------------------------------------------------------------------------------*/
        protected virtual FeatureScatterToBeginRespins<TResponse> CreateScatterToBeginRespinsTransition()
        {
            // Needs the feature holder because its test also requires that no minigame is pending.
            return new FeatureScatterToBeginRespins<TResponse>(BeginRespins, ResponseHolder, FeatureAvailabilityByIdProviderHolder);
        }

        protected virtual FeatureEndOfRespinsToBeginFreeSpin<TResponse> CreateEndOfRespinsToBeginFreeSpin()
        {
            // No feature holder is passed, so pending bonus or minigame features never block this
            // path to BeginFreeSpins.
            return new FeatureEndOfRespinsToBeginFreeSpin<TResponse>(BeginFreeSpins, ResponseHolder);
        }

        /* ----------------------------------------------*/
    }
}
