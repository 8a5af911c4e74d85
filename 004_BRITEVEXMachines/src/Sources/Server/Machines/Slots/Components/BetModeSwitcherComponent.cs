/*
 * Switches the bet manager's features mode around bonus rounds. Entering free spins or their
 * recovery sets BetsFeaturesMode.All, and entering the end of free spins sets
 * BetsFeaturesMode.Available. When the state machine is an ExtendedRespinGameStateMachine, its
 * respin begin, recovery and end states get the same handlers.
 */
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Base;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin;

namespace BRITEVEX.Machines.Slots.Components
{
	public class BetModeSwitcherComponent: SlotComponentBase
	{
		private readonly BetManager _betManager;
		public BetModeSwitcherComponent(BetManager betManager)
		{
			_betManager = betManager;
		}
		protected override void OnStart()
		{
			StateMachine.BeginFreeSpins.ParamedEntering += OnStartSpins;
			StateMachine.FreeSpinRecovery.ParamedEntering += OnStartSpins;
			StateMachine.EndOfFreeSpins.ParamedEntered += OnEndSpins;

			// The respin states exist only on the extended respin machine, so this cast decides
			// whether they are subscribed. OnStop repeats the same cast to remove exactly what was
			// added.
			var extendedRespinGameStateMachine = StateMachine as ExtendedRespinGameStateMachine<SpinResponseEx>;
			if (extendedRespinGameStateMachine != null)
			{
				extendedRespinGameStateMachine.BeginRespins.ParamedEntering += OnStartSpins;
				extendedRespinGameStateMachine.RespinsRecovery.ParamedEntering += OnStartSpins;
				extendedRespinGameStateMachine.EndOfRespins.ParamedEntered += OnEndSpins;
			}
			
			base.OnStart();
		}
		protected override void OnStop()
		{
			StateMachine.BeginFreeSpins.ParamedEntering -= OnStartSpins;
			StateMachine.FreeSpinRecovery.ParamedEntering -= OnStartSpins;
			StateMachine.EndOfFreeSpins.ParamedEntered -= OnEndSpins;

			var extendedRespinGameStateMachine = StateMachine as ExtendedRespinGameStateMachine<SpinResponseEx>;
			if (extendedRespinGameStateMachine != null)
			{
				extendedRespinGameStateMachine.BeginRespins.ParamedEntering -= OnStartSpins;
				extendedRespinGameStateMachine.RespinsRecovery.ParamedEntering -= OnStartSpins;
				extendedRespinGameStateMachine.EndOfRespins.ParamedEntered -= OnEndSpins;
			}
			base.OnStop();
		}
		
		private void OnEndSpins(SpinResponseEx current, SpinResponseEx previous)
		{
			// After the mode returns to Available, a bet manager that also implements
			// IUpdatebleBetManager is asked to actualize its features. Other managers only get the
			// mode change.
			_betManager.SetBetsFeaturesMode(BetsFeaturesMode.Available);
			(_betManager as IUpdatebleBetManager)?.ActualizeFeatures();
		}

		private void OnStartSpins(SpinResponseEx current, SpinResponseEx previous)
		{
			_betManager.SetBetsFeaturesMode(BetsFeaturesMode.All);
		}
	}
}
