/*
 * Stops the start-spin sound once the last reel has stopped, choosing the free-spin sound model
 * during free spins or autospins and the regular one otherwise.
 */
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game40
{
    public class SpinovationsAlwaysStopSoundComponent : SlotComponentBase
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
            // Reels are numbered from zero, so with five reels this fires when reel 4 stops.
            if (i == GameEnvironment.ReelConfig.ReelCount - 1)
            {
                // Не следит за состоянием бонуса, останавливает всем всё
                (GameEnvironment.SlotState.IsFreespins || GameEnvironment.SlotState.IsAutospins
                    ? GameEnvironment.FreeSpinSoundModel
                    : GameEnvironment.RegularSpinSoundModel)
                    .GetStartSpinSound()
                    .Stop();
            }
        }
    }
}
