/*
 * Switches the visible game fields of a multi-engine slot. When general free spins start or stop,
 * or when a SwitchEngineEvent arrives, it asks the switcher for each engine's next state. It turns
 * that array into a state name, posts the name to the reels node's state machine, then dispatches
 * ProcessMultiEngineNext. The reels node is looked up in OnInitialize, so switching relies on
 * initialization having run.
 */
using System;
using System.Linq;
using Core.Controllers.Infra.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
	internal class MultiEngineFreeSpinGameFieldsSwitcherComponent : SlotComponentBase
	{
		private readonly IMultiEngineSwitcher _switcher;
		private ControlNode _reels;
		private readonly int _enginesCount;

		/// <summary>
		/// Converts array of n game field state, where each element represent the state of game field (<see cref="ModelExtensions.GAME_FIELDS_NONE"/>
		/// 0 - game field is off, 
		/// <see cref="ModelExtensions.GAME_FIELDS_SIMPLE"/> 1 - game field is on,
		/// <see cref="ModelExtensions.GAME_FIELDS_ANY"/> 2 - any state of game field
		/// <see cref="ModelExtensions.GAME_FIELDS_NONE_ANY"/> 3 - conbination of 0 and 2 states
		/// ) to string (example: "gamefield_1_1_1")
		/// </summary>
		public Func<int[], string> GameFieldStateConvertor;

		/// <summary>
		/// The converter defaults to GetGameFieldState. Assigning another function changes the
		/// state names that are posted to the reels node.
		/// </summary>
		public MultiEngineFreeSpinGameFieldsSwitcherComponent (IMultiEngineSwitcher switcher, MultiEngineReelConfigComponent configComponent)
		{
			GameFieldStateConvertor = GetGameFieldState;
			_switcher = switcher;
			_enginesCount = configComponent.EnginesCount;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_reels = GameEnvironment.RootScene.FindById<ControlNode>("reels");
		}

		protected override void OnStart()
		{
			base.OnStart();

			GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopFreeSpins;
			GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
		}

		protected override bool HandleEvent(IEvent e)
		{
			// Returning false here instead of calling base means the base handler never sees this
			// event.
			if (SimpleEventWithId.IsSimpleEvent(e, "SwitchEngineEvent"))
			{
				SwitchReelsMode();
				return false;
			}

			return base.HandleEvent(e);
		}

		private void OnStartFreeSpins(SpinResponseEx current)
		{
			SwitchReelsMode();
		}

		protected override void OnStop()
		{
			base.OnStop();

			GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopFreeSpins;
			GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
		}

		private void OnStopFreeSpins(SpinResponseEx current)
		{
			SwitchReelsMode();
		}

		private void SwitchReelsMode()
		{
			// The states are requested for the engine count captured at construction.
			var willBeActiveFields = _switcher.GetWillBeActiveGameFields(_enginesCount, CurrentResponse);
			_reels.PostStateMachineEvent(GameFieldStateConvertor.Invoke(willBeActiveFields));
			GameEnvironment.SlotEventDispatcher.Dispatch(new SimpleEventWithId("ProcessMultiEngineNext"));
		}

        /// <summary>
        /// Joins the states with underscores, so {1, 0, 2} becomes gamefield_1_0_2.
        /// </summary>
        private string GetGameFieldState(int[] activeFields)
        {
            var activeFieldsString = string.Join("_", activeFields);
            return $"gamefield_{activeFieldsString}";
        }
    }
}
