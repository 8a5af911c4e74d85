/*
 * Keeps the selected bet features valid after bonus play, but only when the bet manager implements
 * IUpdatebleBetManager. On initialize, it classifies the state machine as respin, free-fall or
 * default. Start and stop then add or remove handlers for feature updates, free-spin stop, and the
 * type-specific end event. Every handler goes through ActualizeFeature, which actualizes only when
 * the current features are unavailable.
 */
using Evtero;
using Evtero.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Machines.Slots.RespinsSlot;

namespace BRITEVEX.Machines.Slots.Components
{
	public class BetSystemSupportComponent: SlotComponentBase
	{
		private readonly MachinesEventAggregator _machinesEventAggregator;
		private readonly IUpdatebleBetManager _betManager;
		private readonly bool _isInitComplete;

		private SmType _smtype;

		public BetSystemSupportComponent(MachinesEventAggregator machinesEventAggregator, BetManager betManager)
		{
			_machinesEventAggregator = machinesEventAggregator;
			_betManager = betManager as IUpdatebleBetManager;
			// Without IUpdatebleBetManager this stays false, and OnStart and OnStop subscribe to
			// nothing.
			_isInitComplete = _betManager != null;
		}
		
		#region Overrided methods
		protected override void OnInitialize()
		{
			_smtype = CheckStateMachineType();
		}

		private SmType CheckStateMachineType()
		{
			SmType type = SmType.Default;
			// The respin type is checked first, so a machine matching both types is treated as
			// Respin.
			if (StateMachine is RespinsGameStateMachine<SpinResponseEx>)
				type = SmType.Respin;
			else if (StateMachine is FreeFallGameStateMachine<SpinResponseEx>)
				type = SmType.FreeFall;
			return type;
		}

		protected override void OnStart()
		{
			if (_isInitComplete)
				Subscribe();
		}
		protected override void OnStop()
		{
			if (_isInitComplete)
				Unsubscribe();
		}
		#endregion

		#region Subscribe / Unsubscribe
		private void Subscribe()
		{
			SubscribeStateMachineDependency();
			
			_betManager.FeaturesUpdated += OnFeatureUpdated;
			GameEnvironment.SlotState.StopFreeSpins += OnFreeSpinStop;
		}
		private void Unsubscribe()
		{
			UnsubscribeStateMachineDependency();
			
			_betManager.FeaturesUpdated -= OnFeatureUpdated;
			GameEnvironment.SlotState.StopFreeSpins -= OnFreeSpinStop;
		}

		private void SubscribeStateMachineDependency()
		{
			if (_smtype == SmType.Respin)
				((RespinsGameStateMachine<SpinResponseEx>)StateMachine).EndOfRespins.Entered += OnEndRespin;
			else if (_smtype == SmType.FreeFall)
				((FreeFallGameStateMachine<SpinResponseEx>)StateMachine).RegularSpinToIdle.Triggered += OnEndCollaps;
		}

		private void UnsubscribeStateMachineDependency()
		{
			if (_smtype == SmType.Respin)
				((RespinsGameStateMachine<SpinResponseEx>)StateMachine).EndOfRespins.Entered -= OnEndRespin;
			else if (_smtype == SmType.FreeFall)
				((FreeFallGameStateMachine<SpinResponseEx>)StateMachine).RegularSpinToIdle.Triggered -= OnEndCollaps;
		}
		#endregion
		
		#region Handlers
		private void OnFreeSpinStop(SpinResponseEx response)
		{
			// Free-fall machines ignore free-spin stop and actualize through the RegularSpinToIdle
			// handler instead.
			if (_smtype != SmType.FreeFall)
				ActualizeFeature();
		}
		private void OnEndRespin()
		{
			ActualizeFeature();
		}
		private void OnEndCollaps(Event e)
		{
			ActualizeFeature();
		}
		private void OnFeatureUpdated()
		{		
			// ActualizeFeature runs here only during autospins. If it changed the features,
			// autospin is ended and Stop is raised.
			if (GameEnvironment.SlotState.IsAutospins && ActualizeFeature())
			{
				_machinesEventAggregator.EndAutoSpin.Raise();
				_machinesEventAggregator.Stop.Raise();
			}
		}
		#endregion
		
		/// <summary>
		/// Returns true only when the current features were unavailable and ActualizeFeatures was
		/// called. Available features return false with no call made.
		/// </summary>
		private bool ActualizeFeature()
		{
			var compliteActualizingInit = false;
			if(!_betManager.IsCurrentFeaturesAvailable())
			{
				_betManager.ActualizeFeatures();
				compliteActualizingInit = true;
			}
			return compliteActualizingInit;
		}
		
		private enum SmType
		{
			Default,
			Respin,
			FreeFall
		}
	}
}
