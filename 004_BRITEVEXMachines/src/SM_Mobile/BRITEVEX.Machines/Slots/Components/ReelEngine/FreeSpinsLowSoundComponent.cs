/*
 * Lowers the background sound during free spins or autospins when the last reel stops on a
 * response with win lines. It raises the sound again when reel 0 accelerates. When the game enters
 * Stop or moves from free-spin end to idle, it ends the sound under the conditions checked in
 * CheckForAutoSpins. All subscriptions are made once, in OnInitialize.
 */
using Evtero.Events;

namespace BRITEVEX.Machines.Slots.Components
{
	internal class FreeSpinsLowSoundComponent:FreeSpinsSoundWithStatesComponent
	{
		private bool _stopOnLastReel;

		protected override void OnInitialize()
		{
			base.OnInitialize();
			GameEnvironment.ReelEngine.ReelStoped += CheckForWin;
			GameEnvironment.ReelEngine.ReelAccelerated += RestoreBgSound;
			GameEnvironment.GameStateMachine.EndFreeSpinToIdle.Triggered += CheckForAutoSpins;
			GameEnvironment.GameStateMachine.Stop.Entered += CheckForAutoSpins;
			GameEnvironment.GameStateMachine.ImmediatelyStopToStop.Triggered += e =>_stopOnLastReel = true;
		}

		private void CheckForAutoSpins()
		{
			// Ends the sound only outside free spins, and only when autospins are off or an
			// immediate stop was requested. The immediate-stop flag is cleared only when the sound
			// is ended.
			if (!GameEnvironment.SlotState.IsAutospins || _stopOnLastReel)
			{
				if (!GameEnvironment.SlotState.IsFreespins)
				{
					EndBgSound();
					_stopOnLastReel = false;
				}
			}
		}

		private void CheckForAutoSpins(Event obj)
		{
			CheckForAutoSpins();
		}

		private void RestoreBgSound(int obj)
		{
			// Only acceleration of reel 0 counts, and only during free spins or autospins.
			if ((!GameEnvironment.SlotState.IsFreespins && !GameEnvironment.SlotState.IsAutospins) || obj>0)
				return;

			HighSound();
		}

		private void CheckForWin(int obj)
		{
			if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
			{
				// Compares against ReelCount - 1, so only the last reel's stop can lower the
				// sound.
				if (obj == GameEnvironment.ReelEngine.ReelConfig.ReelCount - 1 && GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse.WinLines.Count > 0)
				{
					LowSound();
				}
			}
		}
	}
}
