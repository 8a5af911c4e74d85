/*
 * Builds the respin state machine variant whose transitions override ResponseEventTest and decide
 * by FeatureRespinDetectorCommand or FeatureRespinCountCommand. Each protected factory override
 * returns a Feature subclass aimed at the same target state the base type names, and all of them
 * share the machine's ResponseHolder. CreateTransitions then adds two transitions of its own:
 * EndOfRespins to BeginFreeSpins, and Scatter to BeginRespins.
 */
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.RespinsSlot.InGame;
using BRITEVEX.Machines.Slots.RespinsSlot.Transitions;

namespace BRITEVEX.Machines.Slots.RespinsSlot
{
	public class FeatureRespinGameStateMachine<TResponse> : RespinsGameStateMachine<TResponse> where TResponse : SpinResponseEx
	{
		/// <summary>
		/// Null until CreateTransitions assigns it; subclasses may replace it through the protected
		/// setter.
		/// </summary>
		public FeatureEndOfRespinsToBeginFreeSpin<TResponse> EndOfRespinsToBeginFreeSpin { get; protected set; }

		/// <summary>
		/// Assigned only in CreateTransitions, so a subclass changes it by overriding
		/// CreateScatterToBeginRespinsTransition.
		/// </summary>
		public FeatureScatterToBeginRespins<TResponse> ScatterToBeginRespins { get; private set; }

		public FeatureRespinGameStateMachine(Game game, IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor) : base(game, pulse, spinRequestor)
		{
		}

		protected override void CreateTransitions()
		{
			// The base transitions are created first, and the two extra transitions below are
			// attached after them.
			base.CreateTransitions();
			EndOfRespinsToBeginFreeSpin = CreateEndOfRespinsToBeginFreeSpin();
			// Exit from EndOfRespins into BeginFreeSpins when free spins begin right after a
			// respin run.
			EndOfRespins.AddTransition(EndOfRespinsToBeginFreeSpin);

			ScatterToBeginRespins = CreateScatterToBeginRespinsTransition();
			// Lets Scatter move to BeginRespins for a respin response that is not itself a
			// scatter.
			Scatter.AddTransition(ScatterToBeginRespins);
		}

		/// <summary>
		/// Virtual so a subclass can swap in a different test while keeping the target state and
		/// the shared ResponseHolder.
		/// </summary>
		protected virtual FeatureScatterToBeginRespins<TResponse> CreateScatterToBeginRespinsTransition()
		{
			return new FeatureScatterToBeginRespins<TResponse>(BeginRespins, ResponseHolder);
		}

		protected virtual FeatureEndOfRespinsToBeginFreeSpin<TResponse> CreateEndOfRespinsToBeginFreeSpin()
		{
			return new FeatureEndOfRespinsToBeginFreeSpin<TResponse>(BeginFreeSpins, ResponseHolder);
		}

		protected override BeginRespinsToRespins<TResponse> CreateBeginRespinsToRespins()
		{
			return new FeatureBeginRespinsToRespins<TResponse>(Respins, ResponseHolder);
		}

		protected override EndFreeSpinToRespinRecovery<TResponse> CreateEndFreeSpinToRespinRecovery()
		{
			return new FeatureEndFreeSpinToRespinRecovery<TResponse>(RespinsRecovery, ResponseHolder);
		}

		protected override FreeSpinRecoveryToRespinsRecovery<TResponse> CreateFreeSpinRecoveryToRespinsRecovery()
		{
			return new FeatureFreeSpinRecoveryToRespinsRecovery<TResponse>(RespinsRecovery, ResponseHolder);
		}

		protected override GiftSpinRecoveryToRespinsRecovery<TResponse> CreateGiftSpinRecoveryToRespinsRecovery()
		{
			return new FeatureGiftSpinRecoveryToRespinsRecovery<TResponse>(RespinsRecovery, ResponseHolder);
		}

		protected override InitToRespinsRecovery<TResponse> CreateInitToRespinsRecovery()
		{
			return new FeatureInitToRespinsRecovery<TResponse>(RespinsRecovery, ResponseHolder);
		}

		/// <summary>
		/// All three MakeRequest factories target Stopping; their tests differ only in how the
		/// current and previous responses compare.
		/// </summary>
		protected override MakeRequestToEndRespins<TResponse> CreateMakeRequestToEndRespins()
		{
			return new FeatureMakeRequestToEndRespins<TResponse>(Stopping, ResponseHolder);
		}

		protected override MakeRequestToStopBeginRespins<TResponse> CreateMakeRequestToStopBeginRespins()
		{
			return new FeatureMakeRequestToStopBeginRespins<TResponse>(Stopping, ResponseHolder);
		}

		protected override MakeRequestToStopRespins<TResponse> CreateMakeRequestToStopRespins()
		{
			return new FeatureMakeRequestToStopRespins<TResponse>(Stopping, ResponseHolder);
		}

		protected override RespinsRecoveryToRespin<TResponse> CreateRespinsRecoveryToRespin()
		{
			return new FeatureRespinsRecoveryToRespin<TResponse>(Respins, ResponseHolder);
		}

		/// <summary>
		/// The Stop factories route to BeginRespins, EndOfRespins or Respins, according to the test
		/// of the Feature type each one returns.
		/// </summary>
		protected override StopToBeginRespins<TResponse> CreateStopToBeginRespins()
		{
			return new FeatureStopToBeginRespins<TResponse>(BeginRespins, ResponseHolder);
		}

		protected override StopToEndRespins<TResponse> CreateStopToEndRespins()
		{
			return new FeatureStopToEndRespins<TResponse>(EndOfRespins, ResponseHolder);
		}

		protected override StopToRespins<TResponse> CreateStopToRespins()
		{
			return new FeatureStopToRespins<TResponse>(Respins, ResponseHolder);
		}
	}
}
