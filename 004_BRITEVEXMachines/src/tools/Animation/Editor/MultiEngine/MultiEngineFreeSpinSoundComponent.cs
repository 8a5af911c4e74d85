/*
 * Base for multi-engine free-spin sound components: while started, it routes each reel stop to
 * CheckForWin and each reel acceleration to RestoreBgSound, which subclasses implement.
 */
namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
	internal abstract class MultiEngineFreeSpinSoundComponent : FreeSpinsLowSoundOnWinComponent
	{
		protected readonly MultiEngineReelEngineComponent ReelEngineComponent;

		protected MultiEngineFreeSpinSoundComponent(MultiEngineReelEngineComponent reelEngineComponent)
		{
			ReelEngineComponent = reelEngineComponent;
		}

		/// <summary>
		/// Neither OnStart nor OnStop calls its base, so only these two subscriptions are made.
		/// </summary>
		protected override void OnStart()
		{
			ReelEngineComponent.ReelStopped += CheckForWin;
			ReelEngineComponent.ReelAccelerated += RestoreBgSound;
		}

		protected override void OnStop()
		{
			ReelEngineComponent.ReelStopped -= CheckForWin;
			ReelEngineComponent.ReelAccelerated -= RestoreBgSound;
		}

		protected abstract void CheckForWin(EngineInfo info, int reel);

		protected abstract void RestoreBgSound(EngineInfo info, int reel);
	}
}
