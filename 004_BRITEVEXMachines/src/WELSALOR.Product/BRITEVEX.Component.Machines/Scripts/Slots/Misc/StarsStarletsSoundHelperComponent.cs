/*
 * Plays and stops the spin sound as the reels move. When reel 0 accelerates during free spins or
 * autospins, it plays the free-spin model's start-spin sound. When the last reel stops, it stops
 * the start-spin sound of either the free-spin or the regular model, chosen by the same state
 * check.
 */
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game29
{
	public class StarsStarletsSoundHelperComponent : SlotComponentBase
	{
		protected override void OnStart()
		{
			GameEnvironment.ReelEngine.ReelStoped += ReelEngineOnReelStoped;
			GameEnvironment.ReelEngine.ReelAccelerated += ReelEngineOnReelAccelerated;
		}

		private void ReelEngineOnReelAccelerated(int i)
		{
			if (i == 0)
			{
				if (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins)
				{
					GameEnvironment.FreeSpinSoundModel.GetStartSpinSound().Play();
				}
			}
		}

		/// <summary>
		/// Removes the handlers attached in OnStart so they no longer fire once the component has
		/// stopped.
		/// </summary>
		protected override void OnStop()
		{
			GameEnvironment.ReelEngine.ReelStoped -= ReelEngineOnReelStoped;
			GameEnvironment.ReelEngine.ReelAccelerated -= ReelEngineOnReelAccelerated;
		}

		private void ReelEngineOnReelStoped(int i)
		{
			// ReelCount - 1 is the last reel index: with 5 reels, only reel 4 reaches the stop
			// call.
			if (i == GameEnvironment.ReelConfig.ReelCount - 1)
			{
				(GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins ? GameEnvironment.FreeSpinSoundModel : GameEnvironment.RegularSpinSoundModel)
					.GetStartSpinSound().Stop();
			}
		}
	}
}
