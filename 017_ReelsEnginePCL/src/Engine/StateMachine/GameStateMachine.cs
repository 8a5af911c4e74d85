/*
 * Runs a reel game's flow on an Evtero StateMachine driven by a frame pulse: sixteen states,
 * entered at InitGame, joined by fifty-two transitions, most of which share one ResponseHolder
 * with the states. The constructor creates the holder and the machine, then calls CreateStates and
 * CreateTransitions in that order, so every transition target exists when it is wired. DoStart
 * stores a response in the holder, starts the machine and posts the response as a ResponseEvent.
 * DoSpin, DoStop and ToBonus post empty events, and every event reaches the machine through
 * ContextMarshaller for the game. Subclasses reshape the graph through virtual factories.
 */
namespace ReelsEngine.BaseGame.StateMachine
{
    using System;

    using Evtero;
    using Evtero.Events;
    using Evtero.States;

    using ReelsEngine.BaseGame.ReelNetAPI;
    using ReelsEngine.BaseGame.StateMachine.Events;
    using ReelsEngine.BaseGame.StateMachine.States;
    using ReelsEngine.BaseGame.StateMachine.Transitions;

    /// <summary>
    /// TResponse can be any SpinResponse subtype; the same type argument flows into the holder, the
    /// ResponseEvent, the states and the transitions.
    /// </summary>
    public class GameStateMachine<TResponse> : IDisposable
        where TResponse : SpinResponse
    {
        #region readonly

        /// <summary>
        /// Used only as the context argument when PostEvent marshals an event to Stm.
        /// </summary>
        private readonly Game _game;

        /// <summary>
        /// Handed only to the MakeRequest state; no other state or transition built here receives
        /// it.
        /// </summary>
        protected readonly ISpinRequestor<TResponse> SpinRequestor;

        /// <summary>
        /// Owns every state created below; DoStart starts it and Dispose stops it.
        /// </summary>
        protected readonly StateMachine Stm;

        /// <summary>
        /// One instance for this object's lifetime, passed by reference to every state and to every
        /// transition except the three ...ToMakeRequest ones, so a response written here is seen by
        /// all of them.
        /// </summary>
        protected readonly ResponseHolder<TResponse> ResponseHolder;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// CreateStates and CreateTransitions are virtual and run inside this base constructor, so
        /// a derived override executes before the derived constructor body and sees that class's
        /// fields unset unless they have field initializers.
        /// </summary>
        public GameStateMachine(Game game, IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor)
        {
            _game = game;
            SpinRequestor = spinRequestor;

            ResponseHolder = new ResponseHolder<TResponse>();

            Stm = new StateMachine(pulse);
            // Order matters: the holder and Stm must exist first because every state is built with
            // both, and states must exist before CreateTransitions, which passes them as targets;
            // reversed, transitions would get null targets.
            CreateStates();
            CreateTransitions();
        }

        /// <summary>
        /// The property setters are private, so a derived override cannot assign these states
        /// itself and must call this base method; otherwise every state property, and every
        /// transition target built from them, stays null.
        /// </summary>
        protected virtual void CreateStates()
        {
            Bonus = CreateState("Bonus");
            BonusRecovery = CreateState("BonusRecovery");
            FreeSpin = CreateState("FreeSpin");
            FreeSpinRecovery = CreateState("FreeSpinRecovery");
            Idle = CreateState("Idle");
            InitGame = CreateState("InitGame");
            // MakeRequest and Stop use their own types, and the other fourteen are plain
            // ResponseState objects from CreateState; only MakeRequest receives SpinRequestor, and
            // its constructor takes the id last, unlike StopState.
            MakeRequest = new MakeRequest<TResponse>(Stm, SpinRequestor, ResponseHolder, "MakeRequest");
            RegularSpin = CreateState("RegularSpin");
            Stop = new StopState<TResponse>(Stm, "Stop", ResponseHolder);
            ImmediatelyStop = CreateState("ImmediatelyStop");
            BeginFreeSpins = CreateState("BeginFreeSpins");
            EndOfFreeSpins = CreateState("EndOfFreeSpins");
            Scatter = CreateState("Scatter");
            BeginGiftSpins = CreateState("BeginGiftSpins");
            GiftSpin = CreateState("GiftSpin");
            GiftSpinRecovery = CreateState("GiftSpinRecovery");

            // InitGame's five outgoing transitions, into the three recovery states, Scatter or
            // Idle, are the only ways out of it.
            Stm.InitialState = InitGame;
        }

        /// <summary>
        /// Each transition is built with its target state, most also with ResponseHolder, then
        /// added to its source state. Eighteen come from virtual Create...Transition factories that
        /// a subclass can override to supply a subclass of that transition. The rest are built
        /// inline and can only be changed by overriding this whole method, which still has to call
        /// base because the property setters are private.
        /// </summary>
        protected virtual void CreateTransitions()
        {
            BeginFreeSpinToFreeSpin = new BeginFreeSpinToFreeSpin<TResponse>(FreeSpin, ResponseHolder);
            BeginFreeSpins.AddTransition(BeginFreeSpinToFreeSpin);
            BeginGiftSpinToGiftSpin = new BeginGiftSpinToGiftSpin<TResponse>(GiftSpin, ResponseHolder);
            BeginGiftSpins.AddTransition(BeginGiftSpinToGiftSpin);
            // Bonus gets eight exits: begin, continue or end for free spins and for gift spins,
            // plus Idle and Scatter.
            BonusToFreeSpin = new BonusToFreeSpin<TResponse>(FreeSpin, ResponseHolder);
            Bonus.AddTransition(BonusToFreeSpin);
            BonusToBeginFreeSpin = new BonusToBeginFreeSpin<TResponse>(BeginFreeSpins, ResponseHolder);
            Bonus.AddTransition(BonusToBeginFreeSpin);
            BonusToEndFreeSpin = CreateBonusToEndFreeSpinTransition();
            Bonus.AddTransition(BonusToEndFreeSpin);
            // Gift endings target the same EndOfFreeSpins state as free-spin endings; no separate
            // end-of-gift state exists.
            BonusToEndGiftFreeSpin = new BonusToEndGiftFreeSpin<TResponse>(EndOfFreeSpins, ResponseHolder);
            Bonus.AddTransition(BonusToEndGiftFreeSpin);
            BonusToGiftSpin = new BonusToGiftSpin<TResponse>(GiftSpin, ResponseHolder);
            Bonus.AddTransition(BonusToGiftSpin);
            BonusToBeginGiftSpin = new BonusToBeginGiftSpin<TResponse>(BeginGiftSpins, ResponseHolder);
            Bonus.AddTransition(BonusToBeginGiftSpin);
            BonusToIdle = CreateBonusToIdleTransition();
            Bonus.AddTransition(BonusToIdle);
            BonusToScatter = CreateBonusToScatterTransition();
            Bonus.AddTransition(BonusToScatter);
            // EndOfFreeSpins has a single exit, back to Idle.
            EndFreeSpinToIdle = CreateEndFreeSpinToIdleTransition();
            EndOfFreeSpins.AddTransition(EndFreeSpinToIdle);
            StopToEndFreeSpin = CreateStopToEndFreeSpinTransition();
            Stop.AddTransition(StopToEndFreeSpin);
            StopToEndGiftFreeSpin = new StopToEndGiftFreeSpin<TResponse>(EndOfFreeSpins, ResponseHolder);
            Stop.AddTransition(StopToEndGiftFreeSpin);
            // FreeSpin, GiftSpin and Idle all lead into the one MakeRequest state, and RegularSpin
            // reaches it through Idle, so every new spin passes through MakeRequest.
            FreeSpinToMakeRequest = new FreeSpinToMakeRequest(MakeRequest);
            FreeSpin.AddTransition(FreeSpinToMakeRequest);
            GiftSpinToMakeRequest = new GiftSpinToMakeRequest(MakeRequest);
            GiftSpin.AddTransition(GiftSpinToMakeRequest);
            GiftSpinRecoveryToGiftSpin = new GiftSpinRecoveryToGiftSpin<TResponse>(GiftSpin, ResponseHolder);
            GiftSpinRecovery.AddTransition(GiftSpinRecoveryToGiftSpin);
            // GiftSpin gets a second exit straight to EndOfFreeSpins; FreeSpin has none.
            // Transitions into EndOfFreeSpins leave only from Bonus, Stop, Scatter and GiftSpin.
            GiftToEndFreeSpin = new GiftToEndFreeSpin<TResponse>(EndOfFreeSpins, ResponseHolder);
            GiftSpin.AddTransition(GiftToEndFreeSpin);
            IdleToMakeRequest = new IdleToMakeRequest(MakeRequest);
            Idle.AddTransition(IdleToMakeRequest);
            // Together with ImmediatelyStopToStop below, this makes Stop and ImmediatelyStop point
            // at each other.
            StopToImmediatelyStop = new StopToImmediatelyStop<TResponse>(ImmediatelyStop, ResponseHolder);
            Stop.AddTransition(StopToImmediatelyStop);
            InitToBonusRecovery = CreateInitToBonusRecoveryTransition();
            InitGame.AddTransition(InitToBonusRecovery);
            InitToFreeSpinRecovery = CreateInitToFreeSpinRecoveryTransition();
            InitGame.AddTransition(InitToFreeSpinRecovery);
            // Unlike the bonus and free-spin recovery transitions, the gift one is built inline,
            // with no virtual factory.
            InitToGiftSpinRecovery = new InitToGiftSpinRecovery<TResponse>(GiftSpinRecovery, ResponseHolder);
            InitGame.AddTransition(InitToGiftSpinRecovery);
            InitToScatter = CreateInitToScatterTransition();
            InitGame.AddTransition(InitToScatter);
            InitToIdle = CreateInitToIdleTransition();
            InitGame.AddTransition(InitToIdle);
            ImmediatelyStopToStop = new ImmediatelyStopToStop<TResponse>(Stop, ResponseHolder);
            ImmediatelyStop.AddTransition(ImmediatelyStopToStop);
            // MakeRequest gets eight exits: this one goes straight to Bonus, and the other seven
            // are distinct transition types that all target Stop.
            MakeRequestToBonus = new MakeRequestToBonus<TResponse>(Bonus, ResponseHolder);
            MakeRequest.AddTransition(MakeRequestToBonus);
            MakeRequestToStopBeginFreeSpin = new MakeRequestToStopBeginFreeSpin<TResponse>(Stop, ResponseHolder);
            MakeRequest.AddTransition(MakeRequestToStopBeginFreeSpin);
            MakeRequestToStopBeginGift = new MakeRequestToStopBeginGift<TResponse>(Stop, ResponseHolder);
            MakeRequest.AddTransition(MakeRequestToStopBeginGift);
            MakeRequestToStopBonus = new MakeRequestToStopBonus<TResponse>(Stop, ResponseHolder);
            MakeRequest.AddTransition(MakeRequestToStopBonus);
            MakeRequestToStopFreeSpin = new MakeRequestToStopFreeSpin<TResponse>(Stop, ResponseHolder);
            MakeRequest.AddTransition(MakeRequestToStopFreeSpin);
            MakeRequestToStopGift = new MakeRequestToStopGift<TResponse>(Stop, ResponseHolder);
            MakeRequest.AddTransition(MakeRequestToStopGift);
            MakeRequestToStopRegularSpin = new MakeRequestToStopRegularSpin<TResponse>(Stop, ResponseHolder);
            MakeRequest.AddTransition(MakeRequestToStopRegularSpin);
            MakeRequestToStopScatter = new MakeRequestToStopScatter<TResponse>(Stop, ResponseHolder);
            MakeRequest.AddTransition(MakeRequestToStopScatter);
            // RegularSpin's only exit is Idle.
            RegularSpinToIdle = new RegularSpinToIdle<TResponse>(Idle, ResponseHolder);
            RegularSpin.AddTransition(RegularSpinToIdle);
            // Scatter gets eight exits: the same six free- and gift-spin exits as Bonus, plus
            // Bonus and RegularSpin where Bonus has Scatter and Idle.
            ScatterToBonus = CreateScatterToBonusTransition();
            Scatter.AddTransition(ScatterToBonus);
            ScatterToRegularSpin = new ScatterToRegularSpin<TResponse>(RegularSpin, ResponseHolder);
            Scatter.AddTransition(ScatterToRegularSpin);
            ScatterToBeginFreeSpin = CreateScatterToBeginFreeSpinTransition();
            Scatter.AddTransition(ScatterToBeginFreeSpin);
            ScatterToBeginGiftSpin = new ScatterToBeginGiftSpin<TResponse>(BeginGiftSpins, ResponseHolder);
            Scatter.AddTransition(ScatterToBeginGiftSpin);
            ScatterToFreeSpin = CreateScatterToFreeSpinTransition();
            Scatter.AddTransition(ScatterToFreeSpin);
            ScatterToGiftSpin = new ScatterToGiftSpin<TResponse>(GiftSpin, ResponseHolder);
            Scatter.AddTransition(ScatterToGiftSpin);
            ScatterToEndFreespin = CreateScatterToEndFreespinTransition();
            Scatter.AddTransition(ScatterToEndFreespin);
            ScatterToEndGiftFreespin = new ScatterToEndGiftFreespin<TResponse>(EndOfFreeSpins, ResponseHolder);
            Scatter.AddTransition(ScatterToEndGiftFreespin);
            // Stop ends with ten exits: ImmediatelyStop, Bonus, Scatter, RegularSpin, and begin,
            // continue and end for both free and gift spins.
            StopToBeginFreeSpin = CreateStopToBeginFreeSpinTransition();
            Stop.AddTransition(StopToBeginFreeSpin);
            StopToBeginGiftSpin = new StopToBeginGiftSpin<TResponse>(BeginGiftSpins, ResponseHolder);
            Stop.AddTransition(StopToBeginGiftSpin);
            StopToBonus = CreateStopToBonusTransition();
            Stop.AddTransition(StopToBonus);
            StopToFreeSpin = new StopToFreeSpin<TResponse>(FreeSpin, ResponseHolder);
            Stop.AddTransition(StopToFreeSpin);
            StopToGiftSpin = new StopToGiftSpin<TResponse>(GiftSpin, ResponseHolder);
            Stop.AddTransition(StopToGiftSpin);
            StopToRegularSpin = new StopToRegularSpin<TResponse>(RegularSpin, ResponseHolder);
            Stop.AddTransition(StopToRegularSpin);
            StopToScatter = CreateStopToScatterTransition();
            Stop.AddTransition(StopToScatter);
            // Each recovery state leads forward into its live counterpart.
            FreeSpinRecoveryToFreeSpin = new FreeSpinRecoveryToFreeSpin<TResponse>(FreeSpin, ResponseHolder);
            FreeSpinRecovery.AddTransition(FreeSpinRecoveryToFreeSpin);
            BonusRecoveryToBonus = CreateBonusRecoveryToBonusTransition();
            BonusRecovery.AddTransition(BonusRecoveryToBonus);
            // BonusRecovery is the only recovery state with two exits; this one returns to
            // InitGame, from which InitToBonusRecovery can lead back into BonusRecovery.
            BonusRecoveryToInit = CreateBonusRecoveryToInitTransition();
            BonusRecovery.AddTransition(BonusRecoveryToInit);
        }

        /// <summary>
        /// Each of the eighteen factories below only builds its transition from a target state and
        /// ResponseHolder. The declared return type means an override must return that transition
        /// type or a subclass of it. They run from CreateTransitions after CreateStates, so the
        /// state properties they read are already set.
        /// </summary>
        protected virtual BonusRecoveryToInit<TResponse> CreateBonusRecoveryToInitTransition()
        {
            return new BonusRecoveryToInit<TResponse>(InitGame, ResponseHolder);
        }

        protected virtual BonusRecoveryToBonus<TResponse> CreateBonusRecoveryToBonusTransition()
        {
            return new BonusRecoveryToBonus<TResponse>(Bonus, ResponseHolder);
        }

        protected virtual BonusToEndFreeSpin<TResponse> CreateBonusToEndFreeSpinTransition()
        {
            // Targets the same EndOfFreeSpins state as the inline BonusToEndGiftFreeSpin.
            return new BonusToEndFreeSpin<TResponse>(EndOfFreeSpins, ResponseHolder);
        }

        protected virtual BonusToIdle<TResponse> CreateBonusToIdleTransition()
        {
            return new BonusToIdle<TResponse>(Idle, ResponseHolder);
        }

        protected virtual BonusToScatter<TResponse> CreateBonusToScatterTransition()
        {
            return new BonusToScatter<TResponse>(Scatter, ResponseHolder);
        }

        protected virtual InitToBonusRecovery<TResponse> CreateInitToBonusRecoveryTransition()
        {
            return new InitToBonusRecovery<TResponse>(BonusRecovery, ResponseHolder);
        }

        protected virtual InitToFreeSpinRecovery<TResponse> CreateInitToFreeSpinRecoveryTransition()
        {
            return new InitToFreeSpinRecovery<TResponse>(FreeSpinRecovery, ResponseHolder);
        }

        protected virtual InitToIdle<TResponse> CreateInitToIdleTransition()
        {
            // Idle is also the target of BonusToIdle, RegularSpinToIdle and EndFreeSpinToIdle.
            return new InitToIdle<TResponse>(Idle, ResponseHolder);
        }

        protected virtual InitToScatter<TResponse> CreateInitToScatterTransition()
        {
            return new InitToScatter<TResponse>(Scatter, ResponseHolder);
        }

        protected virtual ScatterToBonus<TResponse> CreateScatterToBonusTransition()
        {
            return new ScatterToBonus<TResponse>(Bonus, ResponseHolder);
        }

        protected virtual ScatterToBeginFreeSpin<TResponse> CreateScatterToBeginFreeSpinTransition()
        {
            return new ScatterToBeginFreeSpin<TResponse>(BeginFreeSpins, ResponseHolder);
        }

        protected virtual ScatterToFreeSpin<TResponse> CreateScatterToFreeSpinTransition()
        {
            return new ScatterToFreeSpin<TResponse>(FreeSpin, ResponseHolder);
        }

        protected virtual ScatterToEndFreespin<TResponse> CreateScatterToEndFreespinTransition()
        {
            return new ScatterToEndFreespin<TResponse>(EndOfFreeSpins, ResponseHolder);
        }

        protected virtual StopToScatter<TResponse> CreateStopToScatterTransition()
        {
            return new StopToScatter<TResponse>(Scatter, ResponseHolder);
        }

        protected virtual StopToBeginFreeSpin<TResponse> CreateStopToBeginFreeSpinTransition()
        {
            return new StopToBeginFreeSpin<TResponse>(BeginFreeSpins, ResponseHolder);
        }

        protected virtual StopToBonus<TResponse> CreateStopToBonusTransition()
        {
            return new StopToBonus<TResponse>(Bonus, ResponseHolder);
        }

        protected virtual StopToEndFreeSpin<TResponse> CreateStopToEndFreeSpinTransition()
        {
            return new StopToEndFreeSpin<TResponse>(EndOfFreeSpins, ResponseHolder);
        }

        protected virtual EndFreeSpinToIdle<TResponse> CreateEndFreeSpinToIdleTransition()
        {
            // Overriding this changes the only exit of EndOfFreeSpins.
            return new EndFreeSpinToIdle<TResponse>(Idle, ResponseHolder);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// State properties are assigned once, in CreateStates during construction; their setters
        /// are private, so only this class can set them.
        /// </summary>
        public ResponseState<TResponse> Bonus { get; private set; }

        public ResponseState<TResponse> BonusRecovery { get; private set; }

        public ResponseState<TResponse> BeginFreeSpins { get; private set; }

        public ResponseState<TResponse> FreeSpin { get; private set; }

        public ResponseState<TResponse> EndOfFreeSpins { get; private set; }

        public ResponseState<TResponse> FreeSpinRecovery { get; private set; }

        public ResponseState<TResponse> Idle { get; private set; }

        public ResponseState<TResponse> InitGame { get; private set; }

        /// <summary>
        /// Kept with its concrete type so callers reach the requesting state's own members, not
        /// just ResponseState's.
        /// </summary>
        public MakeRequest<TResponse> MakeRequest { get; private set; }

        /// <summary>
        /// Alias for MakeRequest; both names return the same instance.
        /// </summary>
        public MakeRequest<TResponse> BeginMakeRequest { get { return MakeRequest; } }

        public ResponseState<TResponse> RegularSpin { get; private set; }

        public StopState<TResponse> Stop { get; private set; }

        /// <summary>
        /// Alias for Stop; both names return the same StopState instance.
        /// </summary>
        public StopState<TResponse> Stopping { get { return Stop; } }

        public ResponseState<TResponse> ImmediatelyStop { get; private set; }

        public ResponseState<TResponse> Scatter { get; private set; }

        public ResponseState<TResponse> BeginGiftSpins { get; private set; }

        public ResponseState<TResponse> GiftSpinRecovery { get; private set; }

        public ResponseState<TResponse> GiftSpin { get; private set; }

        /// <summary>
        /// Transition properties hold the objects wired in CreateTransitions, so callers and
        /// subclasses can reach a specific transition after construction.
        /// </summary>
        public BeginFreeSpinToFreeSpin<TResponse> BeginFreeSpinToFreeSpin { get; private set; }

        public BeginGiftSpinToGiftSpin<TResponse> BeginGiftSpinToGiftSpin { get; private set; }

        public BonusToFreeSpin<TResponse> BonusToFreeSpin { get; private set; }

        public BonusToBeginFreeSpin<TResponse> BonusToBeginFreeSpin { get; private set; }

        public BonusToEndFreeSpin<TResponse> BonusToEndFreeSpin { get; private set; }

        public BonusToEndGiftFreeSpin<TResponse> BonusToEndGiftFreeSpin { get; private set; }

        public BonusToGiftSpin<TResponse> BonusToGiftSpin { get; private set; }

        public BonusToBeginGiftSpin<TResponse> BonusToBeginGiftSpin { get; private set; }

        public BonusToIdle<TResponse> BonusToIdle { get; private set; }

        public BonusToScatter<TResponse> BonusToScatter { get; private set; }

        public EndFreeSpinToIdle<TResponse> EndFreeSpinToIdle { get; private set; }

        public StopToEndFreeSpin<TResponse> StopToEndFreeSpin { get; private set; }

        public StopToEndGiftFreeSpin<TResponse> StopToEndGiftFreeSpin { get; private set; }

        public GiftSpinToMakeRequest GiftSpinToMakeRequest { get; private set; }

        public GiftToEndFreeSpin<TResponse> GiftToEndFreeSpin { get; private set; }

        public MakeRequestToBonus<TResponse> MakeRequestToBonus { get; private set; }

        public MakeRequestToStopBeginFreeSpin<TResponse> MakeRequestToStopBeginFreeSpin { get; private set; }

        public MakeRequestToStopBeginGift<TResponse> MakeRequestToStopBeginGift { get; private set; }

        public MakeRequestToStopGift<TResponse> MakeRequestToStopGift { get; private set; }

        public MakeRequestToStopScatter<TResponse> MakeRequestToStopScatter { get; private set; }

        public ScatterToBonus<TResponse> ScatterToBonus { get; private set; }

        public ScatterToRegularSpin<TResponse> ScatterToRegularSpin { get; private set; }

        public ScatterToBeginFreeSpin<TResponse> ScatterToBeginFreeSpin { get; private set; }

        public ScatterToBeginGiftSpin<TResponse> ScatterToBeginGiftSpin { get; private set; }

        public ScatterToFreeSpin<TResponse> ScatterToFreeSpin { get; private set; }

        public ScatterToGiftSpin<TResponse> ScatterToGiftSpin { get; private set; }

        public ScatterToEndFreespin<TResponse> ScatterToEndFreespin { get; private set; }

        public ScatterToEndGiftFreespin<TResponse> ScatterToEndGiftFreespin { get; private set; }

        public StopToBeginFreeSpin<TResponse> StopToBeginFreeSpin { get; private set; }

        public StopToBeginGiftSpin<TResponse> StopToBeginGiftSpin { get; private set; }

        public StopToGiftSpin<TResponse> StopToGiftSpin { get; private set; }

        public StopToScatter<TResponse> StopToScatter { get; private set; }

        /// <summary>
        /// The three ...ToMakeRequest transitions are non-generic and are built with only their
        /// target state.
        /// </summary>
        public FreeSpinToMakeRequest FreeSpinToMakeRequest { get; private set; }

        public IdleToMakeRequest IdleToMakeRequest { get; private set; }

        public StopToImmediatelyStop<TResponse> StopToImmediatelyStop { get; private set; }

        public ImmediatelyStopToStop<TResponse> ImmediatelyStopToStop { get; private set; }

        public InitToBonusRecovery<TResponse> InitToBonusRecovery { get; private set; }

        public InitToScatter<TResponse> InitToScatter { get; private set; }

        public InitToIdle<TResponse> InitToIdle { get; private set; }

        public InitToFreeSpinRecovery<TResponse> InitToFreeSpinRecovery { get; private set; }

        public InitToGiftSpinRecovery<TResponse> InitToGiftSpinRecovery { get; private set; }

        public GiftSpinRecoveryToGiftSpin<TResponse> GiftSpinRecoveryToGiftSpin { get; private set; }

        public MakeRequestToStopBonus<TResponse> MakeRequestToStopBonus { get; private set; }

        public MakeRequestToStopFreeSpin<TResponse> MakeRequestToStopFreeSpin { get; private set; }

        public MakeRequestToStopRegularSpin<TResponse> MakeRequestToStopRegularSpin { get; private set; }

        public RegularSpinToIdle<TResponse> RegularSpinToIdle { get; private set; }

        public StopToBonus<TResponse> StopToBonus { get; private set; }

        public StopToFreeSpin<TResponse> StopToFreeSpin { get; private set; }

        public StopToRegularSpin<TResponse> StopToRegularSpin { get; private set; }

        public BonusRecoveryToBonus<TResponse> BonusRecoveryToBonus { get; private set; }

        public BonusRecoveryToInit<TResponse> BonusRecoveryToInit { get; private set; }

        public FreeSpinRecoveryToFreeSpin<TResponse> FreeSpinRecoveryToFreeSpin { get; private set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The event carries no data and goes through PostEvent, so it reaches Stm only via
        /// ContextMarshaller.MarshalAsync for _game.
        /// </summary>
        public void DoSpin()
        {
            PostEvent(new SpinEvent());
        }

        public void DoStop()
        {
            PostEvent(new StopEvent());
        }

        /// <summary>
        /// BonusEvent is internal, so code outside this assembly can raise it only through this
        /// method.
        /// </summary>
        public void ToBonus()
        {
            PostEvent(new BonusEvent());
        }

        /// <summary>
        /// Stores the response before Stm.Start so the shared holder already has it when the
        /// machine starts, then posts it as a ResponseEvent. Start is called directly here, while
        /// the event goes through ContextMarshaller.
        /// </summary>
        public void DoStart(TResponse response)
        {
            ResponseHolder.CurrentResponse = response;
            Stm.Start();
            PostEvent(new ResponseEvent<TResponse>(response));
        }

        /// <summary>
        /// Restarts from whatever CurrentResponse holds now, including a value other code wrote to
        /// the shared holder since DoStart; when it is null, as before any DoStart, this does
        /// nothing.
        /// </summary>
        public void Resume()
        {
            if (ResponseHolder.CurrentResponse != null)
            {
                DoStart(ResponseHolder.CurrentResponse);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a plain ResponseState bound to this machine and the shared holder; CreateStates
        /// uses it for fourteen of the sixteen states.
        /// </summary>
        protected ResponseState<TResponse> CreateState(string id)
        {
            return new ResponseState<TResponse>(Stm, id, ResponseHolder);
        }

        /// <summary>
        /// Reflection variant for subclasses with their own state types. TState needs a public
        /// constructor taking a StateMachine, a FastString and a ResponseHolder&lt;TResponse&gt; in
        /// that order, or Activator.CreateInstance throws MissingMethodException at run time.
        /// </summary>
        protected TState CreateState<TState>(string id) where TState : ResponseState<TResponse>
        {
            // The cast to FastString is needed because reflection matches constructors by the
            // arguments' runtime types and applies no user-defined conversion from string.
            return (TState)Activator.CreateInstance(typeof(TState), Stm, (FastString)id, ResponseHolder);
        }

        /// <summary>
        /// Single route for every event posted by this class: the lambda captures e and calls
        /// Stm.PostEvent only when ContextMarshaller.MarshalAsync runs it for _game.
        /// </summary>
        protected void PostEvent(Event e)
        {
            ContextMarshaller.MarshalAsync(_game, () => Stm.PostEvent(e));
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only stops Stm; ResponseHolder and the responses it holds are left as they are.
        /// </summary>
        public void Dispose()
        {
            Stm.Stop();
        }

        #endregion
    }
}
