/*
 * Stops the spin-start sound once the last reel halts. The handler is attached to the reel
 * engine's stop event when the component starts and detached when it stops.
 */
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game262
{
	public class BarBoomAlwaysStopSoundComponent : SlotComponentBase
	{
		protected override void OnStart()
		{
			GameEnvironment.ReelEngine.ReelStoped += ReelEngineOnReelStoped;
		}

		protected override void OnStop()
		{
			GameEnvironment.ReelEngine.ReelStoped -= ReelEngineOnReelStoped;
		}

		private void ReelEngineOnReelStoped(int i)
		{
			// Only the reel whose index equals ReelCount - 1 counts, e.g. index 4 with 5 reels.
			// Free spins and autospins use the free-spin sound model; any other spin uses the
			// regular one.
			if(i == GameEnvironment.ReelConfig.ReelCount - 1)
				(GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins
					? GameEnvironment.FreeSpinSoundModel
					: GameEnvironment.RegularSpinSoundModel).GetStartSpinSound().Stop();
		}
	}
}
