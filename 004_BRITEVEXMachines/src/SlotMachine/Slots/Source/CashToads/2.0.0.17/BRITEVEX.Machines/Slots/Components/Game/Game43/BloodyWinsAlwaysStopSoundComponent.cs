/*
 * Stops the start-spin sound when the last reel stops. It listens to ReelStoped between OnStart
 * and OnStop, acts only for index ReelCount - 1, and picks the free-spin or regular model by slot
 * state. BloodyWinsActionPlanBuilder starts that sound with PlayLooping.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;

namespace BRITEVEX.Machines.Slots.Games.Game43
{
	class BloodyWinsAlwaysStopSoundComponent : SlotComponentBase
	{
		protected override void OnStart()
		{
			GameEnvironment.ReelEngine.ReelStoped += ReelEngineOnReelStoped;
		}

		protected override void OnStop()
		{
			GameEnvironment.ReelEngine.ReelStoped -= ReelEngineOnReelStoped;
		}

		private void ReelEngineOnReelStoped( int i )
		{
			if( i != GameEnvironment.ReelConfig.ReelCount - 1 )
				return;

			var model = GameEnvironment.SlotState.IsFreespins ? GameEnvironment.FreeSpinSoundModel : GameEnvironment.RegularSpinSoundModel;
			model.GetStartSpinSound().Stop();
		}
	}
}
