/*
 * Starts the free-spins background sound when the reels accelerate during free spins.
 */
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game310
{
    class BeastAndRoseFreeSpinsSoundComponent : FreeSpinsSoundWithStatesComponent
    {
        protected override void OnStart()
        {
            // Subscribed only between OnStart and OnStop; the matching removal in OnStop keeps the
            // handler from firing after the component stops.
            GameEnvironment.ReelEngine.SlotsAccelerated += ReelEngineOnSlotsAccelerated;
        }

        protected override void OnStop()
        {
            GameEnvironment.ReelEngine.SlotsAccelerated -= ReelEngineOnSlotsAccelerated;
        }

        private void ReelEngineOnSlotsAccelerated()
        {
            if (GameEnvironment.SlotState.IsFreespins)
            {
                StartBgSound();
            }
        }
    }
}
