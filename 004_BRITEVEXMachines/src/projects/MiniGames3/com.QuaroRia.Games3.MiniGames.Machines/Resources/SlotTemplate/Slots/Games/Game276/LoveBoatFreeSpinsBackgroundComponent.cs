/*
 * Switches the reel background between its free spins and default states by posting "fs" or
 * "default" to the reel_bg object found at initialization. Handlers are attached in OnStart and
 * detached in OnStop.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
	internal class LoveBoatFreeSpinsBackgroundComponent : SlotComponentBase
	{
		private SceneObject _background;
		protected override void OnInitialize()
		{
			_background = GameEnvironment.RootScene.BFSearch<SceneObject>("reel_bg");
		}

		protected override void OnStart()
		{
			StateMachine.BeginFreeSpins.ParamedEntering += OnBeginFreeSpinsEntering;
			StateMachine.EndOfFreeSpins.Exited += OnEndFreeSpinsExited;
			StateMachine.InitGame.ParamedEntering += OnInitGameParamedEntering;
		}

		protected override void OnStop()
		{
			StateMachine.InitGame.ParamedEntering -= OnInitGameParamedEntering;

			StateMachine.BeginFreeSpins.ParamedEntering -= OnBeginFreeSpinsEntering;
			StateMachine.EndOfFreeSpins.Exited -= OnEndFreeSpinsExited;
		}

		private void OnBeginFreeSpinsEntering(SpinResponseEx current, SpinResponseEx previous)
		{
			// Only the first spin of a new round switches the background: with 10 total free
			// spins, Count 10 passes and Count 9 does not.
			if (current.FreeSpins.IsBegin && current.TotalFreeSpins == current.FreeSpins.Count)
			{
				SetFreeSpinsBackground();
			}
		}

		private void OnEndFreeSpinsExited()
		{
			SetRegularBackground();
		}

		private void OnInitGameParamedEntering(SpinResponseEx current, SpinResponseEx previous)
		{
			// Restoring a session that still has free spins left shows the free spins background
			// straight away.
			if (current.FreeSpins.Count > 0)
			{
				SetFreeSpinsBackground();
			}
		}

		private void SetFreeSpinsBackground()
		{
			_background.PostStateMachineEvent("fs");
		}

		private void SetRegularBackground()
		{
			_background.PostStateMachineEvent("default");
		}
	}
}
